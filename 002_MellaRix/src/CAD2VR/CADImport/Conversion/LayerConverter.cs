/*
 * Copies each layer of a layer set into a LayerInfo, converting the ID with Convert.ToInt32, which
 * throws OverflowException for values outside the int range.
 */
using LorneNex;

namespace CAD2VR.CADImport.Conversion
{
    public class LayerConverter
    {
        public LayerInfo[] ConvertLayerInfos(IDtk_LayerInfosSet layerInfos)
        {
            int count = layerInfos.GetNumLayers();
            LayerInfo[] result = new LayerInfo[count];
            int defaultLayerIndex = layerInfos.GetDefaultLayer();

            for (int i = 0; i < count; i++)
            {
                // The default layer is matched by index, not ID; a default index outside
                // 0..count-1 marks no layer.
                result[i] = new LayerInfo(
                    System.Convert.ToInt32(layerInfos.GetLayerID(i)),
                    layerInfos.GetLayerName(i),
                    defaultLayerIndex == i);
            }

            return result;
        }
    }
}
