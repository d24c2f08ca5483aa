/*
 * Converts a CAD document's component hierarchy into scene assembly components by walking it with
 * an explicit stack, registering each component under the ID its parent received. Components
 * flagged deactivated are skipped together with their whole subtree. ComponentAssemblyIDMap is
 * rebuilt on every BuildTree call and links each source component to its new scene ID.
 */
using System.Collections.Generic;
using LorneNex;
using UnityEngine.Assertions;

namespace CAD2VR.CADImport.Conversion
{
    public class ClassicAssemblyTreeConverter : IAssemblyTreeConverter
    {
        private MellaRix.ISceneFactory _sceneFactory;

        public ClassicAssemblyTreeConverter(MellaRix.ISceneFactory factory)
        {
            _sceneFactory = factory;
        }

        /// <summary>
        /// Replaced by a fresh dictionary at the start of each BuildTree; null until the first
        /// call.
        /// </summary>
        public Dictionary<IDtk_Component, int> ComponentAssemblyIDMap
        {
            get;
            private set;
        }

        public void BuildTree(IDtk_MainDoc document, string path, float[] defaultRotation,
            ScaleUnit scaleFactor)
        {
            ComponentAssemblyIDMap = new Dictionary<IDtk_Component, int>();
            int rootID = _sceneFactory.AddAssemblyTree(path, defaultRotation, scaleFactor);
            IDtk_Component root = document.RootComponent();

            var converter = new ComponentConverter();
            // This is a stack, so traversal is depth-first: for a root with children A and B, B
            // and its subtree are added before A.
            var bfsQueue = new Stack<AssemblyTreeStackItem>();

            // The root is parented to the assembly tree ID, so it becomes the top component.
            bfsQueue.Push(new AssemblyTreeStackItem(root, rootID));
            while (bfsQueue.Count > 0)
            {
                var node = bfsQueue.Pop();
                IDtk_Component component = node.dtkComponent;
                if (!IsDeactivated(component))
                {
                    ComponentInfo componentInfo = converter.Convert(component);
                    int componentID = _sceneFactory.AddComponent(
                        componentInfo.Name,
                        componentInfo.Transform.Translation,
                        componentInfo.Transform.Rotation,
                        componentInfo.Transform.Scale,
                        componentInfo.Color,
                        componentInfo.Type,
                        componentInfo.Visibility,
                        node.parentId);

                    // Dictionary.Add throws if the same component object is reached twice.
                    ComponentAssemblyIDMap.Add(component, componentID);

                    int childs = component.GetNumChildren();
                    for (int i = 0; i < childs; i++)
                    {
                        IDtk_Component child = component.GetChild(i);
                        // Children are pushed only for kept components, so a deactivated component
                        // drops its descendants too.
                        bfsQueue.Push(new AssemblyTreeStackItem(child, componentID));
                    }
                }
            }
        }


        private bool IsDeactivated(IDtk_Component dtkComponent)
        {
            // STEP components are always treated as active; the attribute is not consulted.
            if (MellaRix.Singleton<MellaRix.Data.Import.ModelImportBase>.Instance.CurrentFormat ==
                MellaRix.FileFormat.STEP)
                return false;

            using (IDtk_Info infos = dtkComponent.GetInfos())
            {
                if (infos.IsNull())
                    return false;
                // Missing infos, a null value or an attribute-not-found error all mean active;
                // only a stored 0 means deactivated, and other errors propagate.
                IDtk_Val value = new Dtk_Val();
                using (var keyName = new Dtk_String())
                {
                    try
                    {
                        keyName.SetValue("Dtk_Activated");
                        infos.FindAttribute(keyName, ref value);
                        if (value.IsNull())
                            return false;

                        return value.GetInt() == 0; // activated -> 1
                    }
                    catch (Dtk_Exception e)
                    {
                        if (e.ErrorCode == (int) DtkErrorStatus.dtkErrorAttributeNotFound)
                            return false;
                        throw;
                    }
                    finally
                    {
                        // Runs on every exit path, including the early returns inside the try.
                        value.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a pending component with the scene ID its converted parent got.
        /// </summary>
        private struct AssemblyTreeStackItem
        {
            public IDtk_Component dtkComponent;
            public int parentId;

            public AssemblyTreeStackItem(IDtk_Component dtkComponent, int parentId)
            {
                this.dtkComponent = dtkComponent;
                this.parentId = parentId;
            }
        }
    }
}
