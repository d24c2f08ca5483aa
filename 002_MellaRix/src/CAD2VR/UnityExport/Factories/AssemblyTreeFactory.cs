using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data;
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;

namespace CAD2VR.UnityExport.Factories
{
    /// <summary>
    /// The AssemblyTreeFactory is a factory class responsible for creating Unity game objects based on an internal assembly tree,
    /// </summary>
    public class AssemblyTreeFactory
    {
        // Caches Unity transform objects based on tree ID.
        private ImportCache<Transform> _transformCache;
        /// <summary>
        /// Shares one transform cache with the other factories, keyed by assembly ID.
        /// </summary>
        public AssemblyTreeFactory(ImportCache<Transform> transformCache)
        {
            _transformCache = transformCache;
        }

        /// <summary>
        /// Creates the an assembly tree object in the scene.
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="scene"></param>
        /// <returns></returns>
        private AssemblyTreeScript CreateAssemblyTreeObject(InternalAssemblyTree tree, InternalScene scene)
        {
            var gameObject = new GameObject("AssemblyTree", new System.Type[] { typeof(AssemblyTreeScript) });
            gameObject.layer = LayerMask.NameToLayer("CAD");
            // Registers the tree before the scene parent is looked up, so its components can find
            // it under the tree's ID.
            _transformCache.Add(tree.AssemblyID, gameObject.transform);

            var assemblyTreeProperties = gameObject.GetComponent<AssemblyTreeScript>();
            assemblyTreeProperties.AssemblyID = tree.AssemblyID;
            assemblyTreeProperties.UserChanges = tree.UserChanges;

            // The scene's own transform must already be cached under the scene's AssemblyID.
            gameObject.transform.SetParent(_transformCache.Get(scene.AssemblyID).transform);
            // The 0.001 factor scales the stored position, for example 1500 becomes 1.5. The true
            // flag is passed to both the position and rotation conversions.
            gameObject.transform.localPosition = UnityConverter.ConvertPosition(tree.UserChanges.Transformation.Position.Values, 0.001f, true);
            gameObject.transform.localRotation = UnityConverter.ConvertRotation(tree.UserChanges.Transformation.Rotation.Values, true);
            gameObject.transform.localScale = UnityConverter.ConvertScale(tree.UserChanges.Transformation.Scale.Values);

            return assemblyTreeProperties;
        }

        public AssemblyTreeScript CreateAssemblyTree(InternalAssemblyTree tree, InternalScene scene)
        {
            // Clears any older entry first so that re-creating a tree replaces the cached
            // transform and does not add a duplicate.
            if (_transformCache.IsCached(tree.AssemblyID))
                _transformCache.Remove(tree.AssemblyID);

            return CreateAssemblyTreeObject(tree, scene);
        }
    }

}
