/*
 * Creates the root scene object with a SceneScript on the CAD layer and registers its transform in
 * the transform cache under the scene's assembly ID, so nodes can be parented to it.
 */
using System;
using UnityEngine;
using MellaRix;
using CAD2VR.UnityExport.ObjectScripts;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;

namespace CAD2VR.UnityExport.Factories
{
    public class SceneFactory
    {
        private ImportCache<Transform> _parents;
        public SceneFactory(ImportCache<Transform> transformCache) 
        {
            _parents = transformCache;
        }

        public SceneScript CreateScene(InternalScene scene)
        {
            GameObject sceneObject = new GameObject("Scene", new Type[] { typeof(SceneScript) });
            sceneObject.layer =  LayerMask.NameToLayer("CAD");
            _parents.Add(scene.AssemblyID, sceneObject.transform);
            return sceneObject.GetComponent<SceneScript>();
        }
    }
}
