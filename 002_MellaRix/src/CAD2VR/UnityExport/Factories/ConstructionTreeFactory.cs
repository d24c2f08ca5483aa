using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using MellaRix;
using UnityEngine;

namespace CAD2VR.UnityExport.Factories
{
    /// <summary>
    /// Overrides for a children of a node. Overrides are inherited and passed down to the graph of the construction tree.
    /// This allows for effects like changing the color or texture of objects based the child it stems from.
    /// </summary>
    public struct OverrideContainer
    {
        /// <summary>
        /// A null texture or color means the node's own value is used.
        /// </summary>
        public DataModel.Data.Rendered.InternalTexture Texture;
        public int[] Color;

        public OverrideContainer(DataModel.Data.Rendered.InternalTexture texture, int[] color)
        {
            Texture = texture;
            Color = color;
        }
    }

    /// <summary>
    /// This factory builds the part of the the construction tree graph for one single part or structure.
    /// This always only modifies the scene during its run in an assembly.
    /// Prototypes within a prefab origin call this after or before the component itself has been created.
    /// Top level components or components within a hierarchy will call this componentFactory, after they have been created.
    /// </summary>
    public class ConstructionTreeFactory
    {
        private ImportCache<Transform> _parents;
        private NodeFactory _nodeFactory;
        public ConstructionTreeFactory(ImportCache<Transform> transformCache, NodeFactory nodeFactory)
        {
            _parents = transformCache;
            _nodeFactory = nodeFactory;
        }

        /// <summary>
        /// Creates a full construction tree for a given component. If parent is not null the created graph
        /// will also have the overrides particular to the given parent. Since overrides are inherited these 
        /// might also have been given to the parents parents or direct children.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="parent"></param>
        /// <returns>The root of the created construction tree</returns>
        public Transform CreateConstructionTree(InternalComponent component, InternalComponent parent)
        {
            try
            {
                var overrideData = CreateOverrideContainer(component, parent);
                var ctObject = CreateConstructionTreeObject(component);

                CreateNodes(component, overrideData, ctObject);

                return ctObject;
            }
            catch (System.Exception e)
            {
                CCLogger.LogError($"Failed to create \"{component.Name}\"'s construction tree in the scene ({e.Message})");
            }

            return null;
        }

        private Transform CreateConstructionTreeObject(InternalComponent component)
        {
            // This does not create an object. It reuses the transform already cached for the
            // component, so the component has to be created first.
            return _parents.Get(component.AssemblyID);
        }

        /// <summary>
        /// Based on the data inside the construction tree, and the given overrides create a game object tree of all the nodes.
        /// In this step circuit and connection objects are omitted for performance scaling with level of detail.
        /// </summary>
        /// <param name="component">Data for the construction tree</param>
        /// <param name="overrideData">Potential overrides for various parts of the tree</param>
        /// <param name="ctObject">The Unity Transform object that acts as a container for the graph</param>
        private void CreateNodes(InternalComponent component, OverrideContainer overrideData, Transform ctObject)
        {
            // A node whose parent is null hangs directly under the component. Any other node needs
            // its parent node's transform already cached, so the reader has to visit parents
            // before children.
            DataManager.Instance.GetReader().DoInPart(component.AssemblyID,
                (nodeData, nodeParent, nodeParentContainer) =>
                {
                    if (nodeData is InternalNode)
                    {
                        var parent = (nodeParent == null) ? ctObject : _parents.Get(nodeParent.AssemblyID);
                        _nodeFactory.CreateNode(nodeData as InternalNode, parent, overrideData);
                    }
                }
            );
        }

        /// <summary>
        /// The parent's color and texture win over the component's. With no parent, no override is
        /// set at all.
        /// </summary>
        private OverrideContainer CreateOverrideContainer(InternalComponent component, InternalComponent parent)
        {
            var overrideContainer = new OverrideContainer();

            if (parent != null)
            {
                if (parent.Color.IsValid)
                {
                    overrideContainer.Color = parent.Color.RGBA;
                }
                else if (component.Color.IsValid)
                {
                    overrideContainer.Color = component.Color.RGBA;
                }

                if (parent.HasTexture)
                {
                    overrideContainer.Texture = parent.Texture;
                }
                else if (component.HasTexture)
                {
                    overrideContainer.Texture = component.Texture;
                }
            }

            var validColor = false;
            if (overrideContainer.Color != null)
                validColor = overrideContainer.Color[0] != -1;

            if (!validColor)
            {
                overrideContainer.Color = null;
            }

            return overrideContainer;
        }

        /// <summary>
        /// Creates a new transform under the given parent.
        /// </summary>
        /// <param name="name">The name of the object</param>
        /// <param name="parent">The parent to create the transform under</param>
        /// <returns></returns>
        private Transform CreateDataElement(string name, Transform parent)
        {
            var gameObject = new GameObject(name)
            {
                layer = LayerMask.NameToLayer("CAD")
            };
            gameObject.transform.SetParent(parent, false);

            return gameObject.transform;
        }

        /// <summary>
        /// Replaces any existing mapping for the ID instead of adding a second one.
        /// </summary>
        private void AddParent(int parentID, Transform parent)
        {
            if (_parents.IsCached(parentID))
                _parents.Remove(parentID);
            _parents.Add(parentID, parent);
        }

        /// <summary>
        /// Creates a new transform under the given parent with respect to the sphere of influence of the construction tree.
        /// </summary>
        /// <param name="parentID">The id of the parent to create the transform under</param>
        /// <returns></returns>
        private Transform CreateComponentBody(int parentID)
        {
            var gameObject = new GameObject("CT")
            {
                layer = LayerMask.NameToLayer("CAD")
            };
            gameObject.transform.SetParent(_parents.Get(parentID), false);

            return gameObject.transform;
        }
    }
}
