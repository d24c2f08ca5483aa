using CAD2VR.UnityExport.Colliders;
using MellaRix;
using UnityEngine;

namespace CAD2VR.UnityExport.ObjectScripts
{
    /// <summary>
    /// Scene object of one merged mesh: the ids of the data meshes it was built from, its imported
    /// materials (to restore them after colouring) and its collider controller.
    /// </summary>
    public class MeshScript : MonoBehaviour
    {
        private ColliderController _colliderController;

        /// <summary>Assembly ids of the data meshes merged into this mesh.</summary>
        public int[] AssemblyIDs { get; set; }

        /// <summary>The materials as imported.</summary>
        public Material[] OriginalMaterials { get; set; }

        /// <summary>The data object (node) the mesh was created for.</summary>
        public IData ParentIData { get; set; }

        /// <summary>Whether the mesh is a closed solid (or only a surface).</summary>
        public bool IsSolid { get; set; }

        /// <summary>The collider controller below this mesh, or null when colliders are off.</summary>
        public ColliderController ColliderController
        {
            get
            {
                if (_colliderController == null)
                    _colliderController = GetComponentInChildren<ColliderController>(true);
                return _colliderController;
            }
            set { _colliderController = value; }
        }
    }
}
