/*
 * Holds the inspector settings and the collaborators that are used to snap a grasped object. The
 * settings are a surface distance, an angle limit and a check period. The collaborators are the
 * interaction object, an origin-snapping mechanic, a collision helper, two snapping systems and a
 * closest-collider processor. GrabReleased has an empty body.
 */
using Leap.Unity.Interaction;
using UnityEngine;
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Collision;
using MellaRix.Moduls;
using MellaRix.User;
using MellaRix.XRMode;

namespace MellaRix.Transformations
{
    public class ObjectSnappingBehaviour : MonoBehaviour
    {
        /// <summary>
        /// The value is in meters, measured to the closest surface.
        /// </summary>
        [Tooltip("The distance (in m) to the closest surface at which an obect starts snapping." +
                 "Keep in mind, that an object won't snap, before the collider of the surface has been triggered.")]
        public float SnappingDistance = 0.05f;

        [Tooltip(
            "Snapping only occurs, if the angle between the two closest triangles is smaller than this value.")]
        public float MinimumRotation = 25f;
        
        /// <summary>
        /// The value is in seconds between proximity checks.
        /// </summary>
        [Tooltip("The interval in seconds at which to check for nearby objects.")]
        public float Period = .5f;


        private InteractionBehaviour _intObj;
        public SnapToOrigin SnapToOrigin { get; set; }
        public InteractionBehaviourCollision IBCollision { get; set; }
        private SnappingSystem _contactSnappingSystem;
        private SnappingSystem _snappingSystem;
        public ComponentScript _component;
        
        private List<Collider> _collisions = new List<Collider>();
        private Collider _closestContactedObject;
        private LayerMask _layerMask = 0;
        private ClosestColliderProcessor _closestColliderProcessor;
        private Coroutine _proximityRoutine;

        public void GrabReleased()
        {
        }
    }
}
