using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using MellaRix.Selection;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.Isolated;
using MellaRix.UI;
using Leap.Unity.Interaction;
using MellaRix.Transformations;

namespace MellaRix.Tools
{
    /// <summary>
    /// Deletes components reversibly. Each removal drops the component from graspables, the
    /// assembly tree, the data factory and the scene data, and marks its ID as suppressed instead
    /// of destroying its GameObject. Re-adding data puts the entries back into the factory and
    /// lifts the suppression, so a deleted part can be restored.
    /// </summary>
    public class DeleteComponentInHierarchy : ComponentInHierarchy
    {
        protected override void RemoveAssemblyTree(InternalAssemblyTree child)
        {
            base.RemoveAssemblyTree(child);
            RemoveByID(child.AssemblyID);
        }

        protected override void DeleteInternalComponent(InternalComponent child)
        {
            base.DeleteInternalComponent(child);
            RemoveByID(child.AssemblyID);
        }

        protected override void DeleteInternalComponent(InternalComponent child, InternalComponent parent)
        {
            base.DeleteInternalComponent(child,parent);
            RemoveNode(child,parent);
            RemoveRenderer(child.AssemblyID);
            RemoveByID(child.AssemblyID);

        }

        /// <summary>
        /// The order is graspable cleanup, suppression, tree node, factory entry, then scene data.
        /// All three delete overrides finish through here.
        /// </summary>
        private void RemoveByID(int assemblyID)
        {
            ComponentUtility.Instance.RemoveChildIfGraspable(assemblyID);

            AddSuppressByID(assemblyID);
            RemoveAssemblyTreeNode(assemblyID);
            DataManager.Instance.GetFactory().RemoveById<IData>(assemblyID);
            RemoveSceneDataByID(assemblyID);
        }

        protected override void RemoveInternalNode(InternalNode nodeChild, InternalNode nodeParent)
        {
            base.RemoveInternalNode(nodeChild,nodeParent);
            AddSuppressNode(nodeChild);
            RemoveInternalNodeInHierarchy(nodeChild, nodeParent);
        }

        /// <summary>
        /// Suppression is lifted only when the ID is no longer cached in UnityObjectManager. While
        /// it is cached, the call returns early.
        /// </summary>
        private void RemoveSuppress(int assemblyID)
        {
            if (UnityObjectManager.Instance.IsCached(assemblyID))
            {
                return;
            }
            UnityObjectManager.Instance.RemoveSuppressComponent(assemblyID);
        }

        /// <summary>
        /// For a component, the node of its part is re-added before the component itself, so the
        /// part data is present when the component returns.
        /// </summary>
        protected override void AddInternalComponent(IData child)
        {
            base.AddInternalComponent(child);

            if (child is InternalComponent)
            {
                int partID = (child as InternalComponent).PartID;
                if (TryGetInternalNode(partID, out InternalNode node))
                {
                    AddDataComponent(node);
                }
            }

            AddDataComponent(child);
        }

        /// <summary>
        /// Adds the data back to the factory and lifts suppression if the ID is currently marked as
        /// suppressed.
        /// </summary>
        private void AddDataComponent(IData child)
        {
            DataManager.Instance.GetFactory().AddIData(child);
            if (UnityObjectManager.Instance.IsSuppress(child.AssemblyID))
            {
                RemoveSuppress(child.AssemblyID);
            }
        }
    }
}
