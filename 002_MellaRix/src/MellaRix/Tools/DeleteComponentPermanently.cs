using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using MellaRix.Tools.Graspable;
using Siccity.GLTFUtility;

namespace MellaRix.Tools
{
    /// <summary>
    /// Deletes components irreversibly. Each override runs the base removal and then strips the
    /// renderer and the assembly-tree node, destroys the GameObject, and clears the transform cache
    /// and the scene data for the ID. Unlike the reversible delete, nothing is suppressed for later
    /// restoring.
    /// </summary>
    public class DeleteComponentPermanently : ComponentInHierarchy
    {
        protected override void DeleteInternalComponent(InternalComponent child)
        {
            base.DeleteInternalComponent(child);
            RemoveRenderer(child.AssemblyID);
            RemoveAssemblyTreeNode(child.AssemblyID);
            DeleteGameObject(child.AssemblyID);
            RemoveFromTransformCache(child.AssemblyID);
            RemoveSceneDataByID(child.AssemblyID);
        }

        protected override void RemoveAssemblyTree(InternalAssemblyTree child)
        {
            base.RemoveAssemblyTree(child);
            RemoveRenderer(child.AssemblyID);
            RemoveAssemblyTreeNode(child.AssemblyID);
            DeleteGameObject(child.AssemblyID);
            RemoveFromTransformCache(child.AssemblyID);
            RemoveSceneDataByID(child.AssemblyID);
        }

        /// <summary>
        /// With a known parent, the node and the child link to the parent are also removed before
        /// the GameObject is destroyed.
        /// </summary>
        protected override void DeleteInternalComponent(InternalComponent child, InternalComponent parent)
        {
            base.DeleteInternalComponent(child,parent);
            RemoveNode(child,parent);
            RemoveRenderer(child.AssemblyID);
            RemoveChild(child,parent);
            RemoveAssemblyTreeNode(child.AssemblyID);
            DeleteGameObject(child.AssemblyID);
            RemoveFromTransformCache(child.AssemblyID);
            RemoveSceneDataByID(child.AssemblyID);

        }

        /// <summary>
        /// Nodes lose their suppress entry and their mesh rather than being marked suppressed.
        /// </summary>
        protected override void RemoveInternalNode(InternalNode nodeChild, InternalNode nodeParent)
        {
            base.RemoveInternalNode(nodeChild,nodeParent);
            DeleteSuppressNode(nodeChild);
            RemoveNodeMesh(nodeChild);
            RemoveInternalNodeInHierarchy(nodeChild, nodeParent);
        }
    }
}
