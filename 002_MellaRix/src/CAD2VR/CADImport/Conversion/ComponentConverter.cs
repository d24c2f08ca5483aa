/*
 * Gathers one component's ID, display name, transform, color, type and visibility into a
 * ComponentInfo, delegating naming to ComponentNameConverter and coloring to ColorConverter. For
 * STEP imports, color and visibility are fixed values instead of being read from the component's
 * infos.
 */
using CAD2VR.CADImport.Util;
using MellaRix;
using MellaRix.Data.Import;
using LorneNex;

namespace CAD2VR.CADImport.Conversion
{
    public class ComponentConverter
    {
        public ComponentConverter()
        {
            _colorConverter = new ColorConverter();
            _componentNameConverter = new ComponentNameConverter();
        }

        /// <summary>
        /// Both tree converters call this once per component and pass the fields on to the scene
        /// factory.
        /// </summary>
        public ComponentInfo Convert(IDtk_Component dtkComponent)
        {
            return new ComponentInfo(ReadID(dtkComponent), ReadName(dtkComponent), ReadTransform(dtkComponent),
                ReadColor(dtkComponent), ReadType(dtkComponent), ReadVisibility(dtkComponent));
        }

        private uint ReadID(IDtk_Component dtkComponent)
        {
            return dtkComponent.GetID();
        }

        private string ReadName(IDtk_Component dtkComponent)
        {
            return _componentNameConverter.Convert(dtkComponent);
        }

        /// <summary>
        /// The raw transformation matrix is wrapped here; Translation, Rotation and Scale are read
        /// from it later.
        /// </summary>
        private static TransformConverter ReadTransform(IDtk_Component dtkComponent)
        {
            return new TransformConverter(dtkComponent.TransformationMatrix());
        }

        private int[] ReadColor(IDtk_Component dtkComponent)
        {
            // The check uses the current import format, so that format must be set before
            // conversion starts.
            if (Singleton<ModelImportBase>.Instance.CurrentFormat == FileFormat.STEP)
                return new[] {-1, -1, -1, -1};
            return _colorConverter.Convert(dtkComponent.GetInfos());
        }

        private int ReadType(IDtk_Component dtkComponent)
        {
            return dtkComponent.ComponentType();
        }

        private bool ReadVisibility(IDtk_Component dtkComponent)
        {
            if (Singleton<ModelImportBase>.Instance.CurrentFormat == FileFormat.STEP)
                return true;
            
            using (var info = dtkComponent.GetInfos())
            {
                // Only the two fully blanked states hide a component; any other status counts as
                // visible.
                int blanked = info.GetBlankedStatus();
                return blanked != (int) Dtk_Info.EBlanked.FULLY_BLANKED &&
                       blanked != (int) Dtk_Info.EBlanked.FULLY_BLANKED_PROTECTED;
            }
        }

        private ColorConverter _colorConverter;
        private ComponentNameConverter _componentNameConverter;
    }
}
