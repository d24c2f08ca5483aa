using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data;
using MellaRix;
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;

namespace CAD2VR.UnityExport.Factories
{
    /// <summary>
    /// This code is a factory that creates Unity GameObjects, each representing an individual component in a CAD assembly, 
    /// including assemblies, structures and parts, based on an internal assembly tree. 
    /// However, there are exceptions for certain component types or components within a hierarchy, which are handled by a separate factory (ConstructionFactory).
    /// </summary>
    public class ComponentFactory
    {
        private ImportCache<Transform> _parents;
        private ConstructionTreeFactory _ctFactory;
        /// <summary>
        /// Shares the transform cache with the construction tree factory, so objects created here
        /// are found as parents there.
        /// </summary>
        public ComponentFactory(ImportCache<Transform> transformCache, ConstructionTreeFactory ctFactory)
        {
            _parents = transformCache;
            _ctFactory = ctFactory;
        }

        /// <summary>
        /// Creates a game object of the specific component provided.
        /// Prototypes will not be created if they are within a prefab.
        /// </summary>
        /// <param name="internalComponent"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public ComponentScript CreateComponent(InternalComponent internalComponent, IData parent)
        {
            // A failure is logged and returns null, so one bad component does not stop the import
            // of the rest.
            try
            {
                return CreateComponentByType(internalComponent, parent);
            }
            catch (System.Exception e)
            {
                CCLogger.LogError($"Failed to create \"{internalComponent.Name}\" in the scene ({e.Message})");
            }

            return null;
        }

        /// <summary>
        /// Creates the correct type of component,
        /// Of which some will only have a single component root (CT), upon which the rest of a component is build
        /// </summary>
        /// <param name="data"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        private ComponentScript CreateComponentByType(InternalComponent data, IData parent)
        {
            // Any unknown type value falls through to a plain component.
            switch (data.ComponentType)
            {
                case (int)InternalComponent.AssemblyComponentType.Prototype:
                    return CreatePrototype(data, parent);
                case (int)InternalComponent.AssemblyComponentType.Assembly:
                case (int)InternalComponent.AssemblyComponentType.Structure:
                case (int)InternalComponent.AssemblyComponentType.Part:
                default:
                    return CreateComponentBase(data, parent);
            }
        }

        /// <summary>
        /// Creates a prototype.
        /// If parent is a prefab assembly component the root is a prototype within its hierarchy
        /// </summary>
        /// <param name="data">The internal component model</param>
        /// <param name="parent">The parent object of the prototype component</param>
        /// <returns></returns>
        private ComponentScript CreatePrototype(InternalComponent data, IData parent)
        {
            // Under an assembly tree or a non-assembly parent, a new object is built. Under an
            // assembly, the parent's existing object is reused. The cast assumes every non-tree
            // parent is an InternalComponent.
            if (parent is InternalAssemblyTree || (parent as InternalComponent).ComponentType != (int)InternalComponent.AssemblyComponentType.Assembly)
            {
                return CreatePrototypeComponentInHierarchy(data, parent);
            }
            else
            {
                return CreatePrototypeComponent(data, parent);
            }
        }

        /// <summary>
        /// Creates a prototype at top level or outside of a prefab.
        /// These are "normal" components without further pre-processing.
        /// </summary>
        /// <param name="data">The internal component model</param>
        /// <param name="parent">The parent Unity object of the prototype component</param>
        /// <returns></returns>
        private ComponentScript CreatePrototypeComponentInHierarchy(InternalComponent data, IData parent)
        {
            var component = CreateComponentBase(data, parent);
            _ctFactory.CreateConstructionTree(data, parent as InternalComponent);
            return component;
        }

        /// <summary>
        /// Creates a prototype within a prefab. These components are no longer fully generated, they instead depend on whether they are used in the scene.
        /// These might have pre-processed with further properties from cad data.
        /// </summary>
        /// <param name="data">The internal component model</param>
        /// <param name="parent">The parent object of the prototype component</param>
        /// <returns></returns>
        private ComponentScript CreatePrototypeComponent(InternalComponent data, IData parent)
        {
            // No new object is made here. The parent's component takes on this prototype's part ID
            // and type, and this prototype's ID is mapped to the same transform.
            var unityComponent = _parents.Get(parent.AssemblyID).GetComponentScript();
            unityComponent.PartID = data.PartID;
            unityComponent.ComponentType = data.ComponentType;

            _parents.Add(data.AssemblyID, unityComponent.transform);
            _ctFactory.CreateConstructionTree(data, parent as InternalComponent);
            return unityComponent;
        }

        /// <summary>
        /// Base for every type of assembly component.
        /// This creates the component object as well as every necessary script and properties.
        /// </summary>
        /// <param name="data">The internal component model</param>
        /// <param name="parent">The parent object of the component</param>
        /// <returns></returns>
        private ComponentScript CreateComponentBase(InternalComponent data, IData parent)
        {
            // The first component created under a tree becomes its root, and any later one
            // overwrites it.
            if (parent is InternalAssemblyTree)
            {
                (parent as InternalAssemblyTree).Root = data;
            }

            var name = data.Name;
            // Null or empty names get a fixed fallback so the object stays identifiable in the
            // hierarchy.
            if (name == null || name.Length == 0)
                name = "unnamed assembly component";

            var gameObject = new GameObject(name)
            {
                layer = LayerMask.NameToLayer("CAD")
            };

            var assemblyComponentProperties = gameObject.AddComponent<ComponentScript>();
            assemblyComponentProperties.AssemblyID = data.AssemblyID;
            assemblyComponentProperties.UserChanges = data.UserChanges;
            assemblyComponentProperties.Parent = _parents.Get(parent.AssemblyID);
            assemblyComponentProperties.PartID = data.PartID;
            assemblyComponentProperties.ComponentType = data.ComponentType;

            // The object may start inactive, and it is still cached, so children get created under
            // hidden parents.
            gameObject.SetActive(data.Visibility);

            // The false flag keeps local values, so the converted transform below is relative to
            // the parent.
            gameObject.transform.SetParent(assemblyComponentProperties.Parent, false);
            // The same 0.001 position scaling as the assembly tree.
            gameObject.transform.localPosition = UnityConverter.ConvertPosition(data.Transformation.Position.Values, 0.001f, true);
            gameObject.transform.localRotation = UnityConverter.ConvertRotation(data.Transformation.Rotation.Values, true);
            gameObject.transform.localScale = UnityConverter.ConvertScale(data.Transformation.Scale.Values);
            // The cache entry is added last, after the object is fully placed. Children look up
            // their parent by this ID.
            _parents.Add(data.AssemblyID, assemblyComponentProperties.transform);

            return assemblyComponentProperties;
        }
    }
}
