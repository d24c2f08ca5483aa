using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.UnityExport.ObjectScripts
{
    /// <summary>
    /// Scene object of one construction-tree node; it collects the colliders built for its meshes.
    /// </summary>
    public class NodeScript : MonoBehaviour
    {
        private readonly List<Collider> _colliders = new List<Collider>();

        /// <summary>True once a live collider has been registered.</summary>
        public bool HasColliders()
        {
            _colliders.RemoveAll(c => c == null);
            return _colliders.Count > 0;
        }

        public void AddCollider(Collider collider)
        {
            if (collider != null && !_colliders.Contains(collider))
                _colliders.Add(collider);
        }
    }
}
