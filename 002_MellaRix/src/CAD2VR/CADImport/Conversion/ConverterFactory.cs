/*
 * Chooses the assembly tree converter for the current import format: DWG files get the layer-based
 * converter, every other format the classic one, both sharing the given scene factory.
 */
using MellaRix;
using MellaRix.Data.Import;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion
{
    public class ConverterFactory
    {
        private readonly ISceneFactory _sceneFactory;

        public ConverterFactory(ISceneFactory sceneFactory)
        {
            _sceneFactory = sceneFactory;
        }

        public IAssemblyTreeConverter CreateAssemblyTreeConverter()
        {
            if (Singleton<ModelImportBase>.Instance.CurrentFormat.ID == FileFormat.FormatID.Dwg)
                return new LayerBasedAssemblyTreeConverter(_sceneFactory);

            return new ClassicAssemblyTreeConverter(_sceneFactory);
        }
    }
}
