using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix.Tools
{
    /// <summary>
    /// An end point of the measurement line. Snapped onto a part it follows that part (through its
    /// <see cref="FollowBehaviour"/>) and remembers the surface direction it snapped along.
    /// </summary>
    [RequireComponent(typeof(FollowBehaviour))]
    public class MeasurePoint : MonoBehaviour
    {
        private FollowBehaviour _followBehaviour;

        /// <summary>Makes the point follow the part it is snapped to; no target while it is free.</summary>
        public FollowBehaviour FollowBehaviour
        {
            get
            {
                if (_followBehaviour == null) _followBehaviour = GetComponent<FollowBehaviour>();
                return _followBehaviour;
            }
        }

        /// <summary>True while the point sits on a surface it snapped to.</summary>
        public bool IsSnapped { get; set; }

        /// <summary>The direction of the surface at the snapped point.</summary>
        public Vector3 SnapAxis { get; set; }

        /// <summary>The point's position in the world.</summary>
        public Vector3 WorldPosition => transform.position;
    }
}
