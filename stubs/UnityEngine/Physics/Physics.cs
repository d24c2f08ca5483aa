// Stand-in for Unity's physics module (UnityEngine.Physics, Collider and its shapes, Rigidbody, Joint,
// RaycastHit, Collision) (no physics engine here): colliders hold their shapes and give their world bounds
// and closest points for real; queries hit nothing and return false/empty; bodies hold their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    /// <summary>Result of a cast (never filled here: nothing is hit).</summary>
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }

    /// <summary>A contact (only from a physics step, which never runs here).</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    /// <summary>Base of colliders: trigger flag, material, world bounds and closest point.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>World-space bounds of the shape.</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        /// <summary>Closest point on the bounds (exact for a box, sphere and capsule through their overrides).</summary>
        public virtual Vector3 ClosestPoint(Vector3 position) => ClosestPointOnBounds(position);

        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);

        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            var m = t.localToWorldMatrix;
            var c = m.MultiplyPoint3x4(center);
            var e = size * 0.5f;
            var ax = m.MultiplyVector(new Vector3(e.x, 0f, 0f));
            var ay = m.MultiplyVector(new Vector3(0f, e.y, 0f));
            var az = m.MultiplyVector(new Vector3(0f, 0f, e.z));
            return new Bounds(c, 2f * new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z)));
        }

        internal static float MaxAbs(Vector3 v) => Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z)));
    }

    /// <summary>A box shape (center and size in local space).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds => WorldBox(transform, center, size);

        /// <summary>The point of the (oriented) box closest to the position.</summary>
        public override Vector3 ClosestPoint(Vector3 position)
        {
            var local = transform.InverseTransformPoint(position) - center;
            var e = size * 0.5f;
            var clamped = new Vector3(Mathf.Clamp(local.x, -e.x, e.x), Mathf.Clamp(local.y, -e.y, e.y), Mathf.Clamp(local.z, -e.z, e.z));
            return transform.TransformPoint(clamped + center);
        }
    }

    /// <summary>A sphere shape (center and radius, scaled by the largest axis).</summary>
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        private float WorldRadius => radius * MaxAbs(transform.lossyScale);

        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius));

        public override Vector3 ClosestPoint(Vector3 position)
        {
            var c = transform.TransformPoint(center);
            var d = position - c;
            float r = WorldRadius;
            return d.magnitude <= r ? position : c + d.normalized * r;
        }
    }

    /// <summary>A capsule shape (center, radius, height along direction 0=x, 1=y, 2=z).</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        private Vector3 Axis => direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;

        public override Bounds bounds
        {
            get
            {
                var size = Vector3.one * (2f * radius);
                size += Axis * Mathf.Max(height - 2f * radius, 0f);
                return WorldBox(transform, center, size);
            }
        }

        public override Vector3 ClosestPoint(Vector3 position)
        {
            float half = Mathf.Max(height * 0.5f - radius, 0f);
            var a = transform.TransformPoint(center + Axis * half);
            var b = transform.TransformPoint(center - Axis * half);
            float r = radius * MaxAbs(transform.lossyScale);
            var ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(position - a, ab) / ab.sqrMagnitude) : 0f;
            var onAxis = a + ab * t;
            var d = position - onAxis;
            return d.magnitude <= r ? position : onAxis + d.normalized * r;
        }
    }

    /// <summary>A mesh shape (its mesh and convex flag held; bounds from the mesh).</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        public override Bounds bounds => sharedMesh == null ? new Bounds(transform.position, Vector3.zero) : WorldBox(transform, sharedMesh.bounds.center, sharedMesh.bounds.size);
    }

    /// <summary>A body: its state held (no simulation moves it).</summary>
    public class Rigidbody : Component
    {
        private Vector3? _centerOfMass;

        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>Local centre of mass: as set, else the centre of the attached colliders' bounds.</summary>
        public Vector3 centerOfMass
        {
            get
            {
                if (_centerOfMass.HasValue)
                {
                    return _centerOfMass.Value;
                }
                var colliders = GetComponentsInChildren<Collider>();
                if (colliders.Length == 0)
                {
                    return Vector3.zero;
                }
                var b = colliders[0].bounds;
                foreach (var c in colliders)
                {
                    b.Encapsulate(c.bounds);
                }
                return transform.InverseTransformPoint(b.center);
            }
            set => _centerOfMass = value;
        }

        public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);

        public void ResetCenterOfMass() => _centerOfMass = null;
    }

    /// <summary>A joint between bodies (held; nothing simulates it).</summary>
    public class Joint : Component
    {
    }

    /// <summary>Scene queries: no physics scene here, so nothing is ever hit.</summary>
    public static class Physics
    {
        private static readonly HashSet<int> _ignored = new HashSet<int>();

        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static bool autoSimulation { get; set; } = true;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Miss(out hitInfo);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Miss(out hitInfo);

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => new RaycastHit[0];

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Miss(out hitInfo);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Miss(out hitInfo);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => new Collider[0];

        /// <summary>The layer-pair collision table (held).</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore)
            {
                _ignored.Add(key);
            }
            else
            {
                _ignored.Remove(key);
            }
        }

        private static bool Miss(out RaycastHit hit)
        {
            hit = default;
            return false;
        }
    }
}
