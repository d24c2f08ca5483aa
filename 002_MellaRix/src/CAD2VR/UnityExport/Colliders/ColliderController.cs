/*
 * Holds collider state for one mesh object: the collider mode, a set of detailed mesh colliders
 * and a box collider. It also holds lazily found references to the box collider on its own object
 * and to the mesh filter and mesh script on itself or an ancestor. MeshFactory puts it on a child
 * of the mesh object, injects the filter and script through the setters and sets the mode from the
 * global collider mode.
 */
using System.Collections.Generic;
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ColliderGeneration;

namespace CAD2VR.UnityExport.Colliders
{
    public class ColliderController : MonoBehaviour
    {
        private BoxCollider _defaultBoxCollider;
        private MeshFilter _meshFilter;
        public MeshScript _meshScript;
        public HashSet<Collider> MeshColliders {get; set;} = new HashSet<Collider>();
        public BoxCollider BoxCollider {get; set;}
        public ColliderCreator.ColliderMode Mode;

        public BoxCollider DefaultBoxCollider 
        {
            get 
            { 
                // Unity's == null is also true for destroyed components, so the lookup runs again
                // after the cached component is destroyed.
                if (_defaultBoxCollider == null)
                {
                    _defaultBoxCollider = GetComponent<BoxCollider>();
                }
                return _defaultBoxCollider;
            }
        }

        public MeshFilter MeshFilter{
            get
            {
                if (_meshFilter == null)
                {
                    _meshFilter = GetComponentInParent<MeshFilter>();
                }
                return _meshFilter;
            }
            set
            {
                _meshFilter = value;
            }
        }

        public MeshScript MeshScript{
            get
            {
                if (_meshScript == null)
                {
                    _meshScript = GetComponentInParent<MeshScript>();
                }
                return _meshScript;
            }
            set
            {
                _meshScript = value;
            }
        }

        public bool HasDetailedColliders { get { return MeshColliders.Count > 0;} }

        public void SetBoxColliderMode()
        {
            Mode = ColliderCreator.ColliderMode.BoxCollider;
        }

        public void SetMeshColliderMode()
        {
            Mode = ColliderCreator.ColliderMode.MeshCollider;
        }

        /// <summary>
        /// Registers the collider with every ComponentScript on this object and its ancestors, not
        /// with this controller's own collections.
        /// </summary>
        public void AddBoxCollider(BoxCollider bc){
            ComponentScript[] componentScripts = transform.GetComponentsInParent<ComponentScript>();
            foreach (ComponentScript componentScript in componentScripts)
            {
                componentScript.Colliders.Add(bc);
            }

        }
    }
}
