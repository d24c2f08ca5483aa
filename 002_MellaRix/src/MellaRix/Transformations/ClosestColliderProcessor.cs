using MellaRix.Rendering;
using Leap.Unity.Interaction;
using UnityEngine;
using UnityEngine.Assertions;

namespace MellaRix.Transformations
{
    /// <summary>
    /// Class for finding the closest collider both in the nearby- and the graspable object.
    /// Based on: Dykstra's Projection Method
    /// </summary>
    public class ClosestColliderProcessor
    {
        /// <summary>
        /// InteractionBehaviour attached to the graspable object
        /// </summary>
        private InteractionBehaviour _intObj;
        /// <summary>
        /// The layermask used to fetch nearby Colliders
        /// </summary>
        private LayerMask _layerMask;
        /// <summary>
        /// An array containing all (Child-) Colliders attached to the graspable object
        /// </summary>
        private Collider[] _childColliders;
        
        
        /// <param name="graspableObject">The grapspable, interacting object</param>
        public ClosestColliderProcessor(InteractionBehaviour graspableObject)
        {
            // The default layer mask comes from the visible CAD layers, so hidden parts are never
            // returned as nearby colliders.
            Initialize(graspableObject, Singleton<CameraManager>.Instance.VisibleCADLayers);
        }

        /// <param name="graspableObject">The grapspable, interacting object</param>
        /// <param name="layerMask">The layermask used to fetch nearby Colliders</param>
        public ClosestColliderProcessor(InteractionBehaviour graspableObject, LayerMask layerMask)
        {
            Initialize(graspableObject, layerMask);
        }

        /// <param name="graspableObject">The grapspable, interacting object</param>
        /// <param name="layerMask">The layermask used to fetch nearby Colliders</param>
        private void Initialize(InteractionBehaviour graspableObject, LayerMask layerMask)
        {
            _intObj = graspableObject;
            _layerMask = layerMask;
            // Child colliders are cached once; colliders added to the graspable object later are
            // not considered.
            _childColliders = _intObj.GetComponentsInChildren<Collider>();
        }

        /// <summary>
        /// Find the closest pair of colliders
        /// </summary>
        /// <param name="distance">The radius in which to search for nearby Colliders</param>
        /// <returns>Returns the nearby Collider of the closest collider pair</returns>
        public Collider FindClosestCollider(float distance = 1f)
        {
            Collider closestCollider = null;

            // We store the squared distance instead of the actual distance, because Magnitude calculations are expensive.
            float sqrDistance = distance * distance;
            
            // The sphere is centred on the world centre of mass, so a collider only counts if it
            // lies within distance of that point, even if the object's surface is closer to it.
            var collidersInRange = Physics.OverlapSphere(_intObj.rigidbody.worldCenterOfMass, distance, _layerMask);

            ClosestColliders closestColliders;

            for (int i = 0; i < collidersInRange.Length; i++)
            {
                if (System.Array.IndexOf(_childColliders, collidersInRange[i]) >= 0) continue;
                // Fifteen alternating projections per candidate; more iterations move the point
                // pair closer to the true closest pair at a higher cost per frame.
                DykstrasProjection(out closestColliders, collidersInRange[i], 15);
                float sqrDist = (closestColliders.Point1 - closestColliders.Point2).sqrMagnitude;
                // The comparison is strict, so of two candidates at equal distance the first one
                // found wins, and a pair exactly at the search radius is rejected.
                if (!(sqrDist < sqrDistance)) continue;
                closestCollider = collidersInRange[i];
                sqrDistance = sqrDist;
            }
            
            // Null when no candidate lies within the radius.
            return closestCollider;
        }
        
        
        /// <summary>
        /// Finds the pair of two colliders which are closest to one another.
        /// Returns the closest pair of collider points.
        /// Solution by: Dykstra's projection method
        /// </summary>
        /// <param name="nearbyCollider">The other collider</param>
        /// <param name="iterations">Number of maximum iterations</param>
        /// <returns></returns>
        private ClosestColliders DykstrasProjection(out ClosestColliders closestColliders, Collider nearbyCollider, int iterations)
        {
            // Starting from the nearby collider's bounds point closest to the rigidbody position
            // gives the iteration a point near both shapes.
            Vector3 p = nearbyCollider.ClosestPointOnBounds(_intObj.rigidbody.position);

            Vector3 pHat = Vector3.zero;
            Vector3 qHat = Vector3.zero;

            Vector3 y = p;

            for (int i = 0; i < iterations; i++)
            {
                // Alternating projections with correction terms pHat and qHat: each step projects
                // onto one set and carries the residual into the next step.
                y = nearbyCollider.ClosestPoint(p + pHat);
                pHat = p + pHat - y;

                // The graspable object may consist of several colliders, so the projection onto it
                // picks the nearest of all its child colliders.
                p = FindClosestPoint(y + qHat, _childColliders);
                qHat = y + qHat - p;
            }

            closestColliders.NearbyCollider = nearbyCollider;
            closestColliders.Point1 = y;
            closestColliders.Point2 = p;

            return closestColliders;
        }

        /// <summary>
        /// Calculates the closest point on a collider attached to the graspable object, relative to a given point
        /// </summary>
        /// <param name="point">The point relative to which the closest point will be calculated</param>
        /// <param name="childColliders">All Colliders attached to the graspable object</param>
        /// <returns></returns>
        private Vector3 FindClosestPoint(Vector3 point, Collider[] childColliders)
        {
            // With no child colliders this returns the world origin, which makes every distance
            // measured against it meaningless.
            Vector3 closestPoint = Vector3.zero;
            var sqrShortestDistance = Mathf.Infinity;
            
            for(int i = 0; i < childColliders.Length; i++)
            {
                Vector3 a = childColliders[i].ClosestPoint(point);
                Vector3 diff = a - point;
                float sqrDist = diff.sqrMagnitude;
                
                if (sqrDist < sqrShortestDistance)
                {
                    closestPoint = a;
                    sqrShortestDistance = sqrDist;
                }

            }

            return closestPoint;
        }
        
        
        /// <summary>
        /// Point1 lies on the nearby collider and Point2 on the graspable object.
        /// </summary>
        protected struct ClosestColliders
        {
            public Collider NearbyCollider;
            public Vector3 Point1;
            public Vector3 Point2;
        }
    }
}
