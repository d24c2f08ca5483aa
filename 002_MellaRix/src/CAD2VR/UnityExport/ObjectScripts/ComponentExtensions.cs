/*
 * Resolves which ComponentScript a scene object belongs to by walking up from the object to the
 * nearest ancestor that carries a ComponentScript or AssemblyTreeScript. That answer is memoised
 * per GameObject in a static dictionary shared by every lookup helper here. On top of the lookup,
 * it offers hierarchy queries over ParentComponent chains, positions computed as if a component
 * were back at its original transformation, and nearest-point queries over a component's enabled
 * colliders. InternalTransformExtension turns the stored transformation arrays into Unity vectors
 * and quaternions.
 */
using System.Collections.Generic;
using CAD2VR.DataModel.Data.Modifications;
using UnityEngine;

namespace CAD2VR.UnityExport.ObjectScripts
{
    public static class ComponentExtensions
    {
        /// <summary>
        /// Entries are only added, never removed, and null results are stored too, so a GameObject
        /// keeps the first answer it received.
        /// </summary>
        private static Dictionary<GameObject, ComponentScript> _componentLookup = new Dictionary<GameObject, ComponentScript>();

        public static ComponentScript GetParentComponent(this GameObject gameObject)
        {
            if (gameObject.transform.parent == null)
                return null;

            return GetCachedComponent(gameObject.transform.parent.gameObject);
        }

        public static ComponentScript GetComponentScript(this GameObject gameObject)
        {
            return GetCachedComponent(gameObject);
        }

        /// <summary>
        /// Returns the script only if it sits on this exact object; an object that only inherits a
        /// script from an ancestor gives null.
        /// </summary>
        public static ComponentScript GetComponentScriptSelf(this GameObject gameObject)
        {
            var component = GetCachedComponent(gameObject);

            if (component == null || component.gameObject != gameObject)
                return null;
            return component;
        }

        public static ComponentScript GetComponentScript(this Transform transform)
        {
            return GetCachedComponent(transform.gameObject);
        }

        public static ComponentScript GetComponentScriptSelf(this Transform transform)
        {
            return GetComponentScriptSelf(transform.gameObject);
        }

        private static ComponentScript GetCachedComponent(GameObject gameObject)
        {
            if (_componentLookup.TryGetValue(gameObject, out var componentScript))
                return componentScript;

            // Only the starting object is stored; ancestors visited on the way are read from the
            // cache but not added to it.
            componentScript = FindComponent(gameObject.transform);
            _componentLookup[gameObject] = componentScript;

            return componentScript;
        }

        private static ComponentScript FindComponent(Transform t)
        {
            if (_componentLookup.TryGetValue(t.gameObject, out var cachedComponent))
                return cachedComponent;

            var component = t.GetComponent<ComponentScript>();
            if (component != null)
                return component;

            // AssemblyTreeScript is assignable to ComponentScript here, so the assembly tree root
            // also ends the upward search.
            component = t.GetComponent<AssemblyTreeScript>();
            if (component != null)
                return t.GetComponent<AssemblyTreeScript>();

            if (t.parent != null)
                return FindComponent(t.parent);

            return null;
        }

        /// <summary>
        /// Runs the action on the component itself first and then on each ParentComponent up to the
        /// top; a null start runs nothing.
        /// </summary>
        public static void ForEachParent(this ComponentScript component, System.Action<ComponentScript> action)
        {
            while (component != null)
            {
                action(component);
                component = component.ParentComponent;
            }
        }

        /// <summary>
        /// Returns true only for a strict ancestor: the walk begins at other's parent, so a
        /// component is never its own parent.
        /// </summary>
        public static bool IsParentOf(this ComponentScript component, ComponentScript other)
        {
            var otherParent = other.ParentComponent;

            while (otherParent != null)
            {
                if (otherParent.Equals(component))
                    return true;
                otherParent = otherParent.ParentComponent;
            }

            return false;
        }

        public static bool IsChildOf(this ComponentScript component, ComponentScript other)
        {
            return IsParentOf(other, component);
        }

        /// <summary>
        /// A null component counts as a leaf; otherwise the component is a leaf when no direct
        /// child carries its own script.
        /// </summary>
        public static bool IsLeaf(this ComponentScript component)
        {
            if (component == null)
                return true;
            return !(HasComponentChildren(component.transform));
        }

        private static bool HasComponentChildren(Transform transform)
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                var compScript = GetComponentScript(transform.GetChild(i).gameObject);
                // This is true only when the child's resolved script sits on the child itself, not
                // when it is inherited from this transform or from higher up.
                if (transform.GetChild(i).gameObject.Equals(compScript.gameObject))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the world position the rigidbody's centre of mass would have if the component
        /// stood at its original transformation under its current Parent. Without a Rigidbody or
        /// script it falls back to the current position. Example: original position (1,0,0), no
        /// rotation, scale 2 and a centre of mass of (0.5,0,0) give (2,0,0) in Parent space.
        /// </summary>
        public static Vector3 GetCenterOfMassOrigin(this GameObject g)
        {
            var rb = g.GetComponent<Rigidbody>();
            var comp = g.GetComponentScript();
            if (rb == null || comp == null)
                return g.transform.position;

            var originalTransform = comp.GetOriginalTransformation();
            var origPos = originalTransform.GetPosition();
            var origRot = originalTransform.GetRotation();
            var origScale = originalTransform.GetScale();
            var centerOfMassLocal = rb.centerOfMass;

            // compute the local COM offset in the original coordinate space
            Matrix4x4 originalMatrix = Matrix4x4.TRS(origPos, origRot, origScale);
            var centerOfMassOriginalSpace = origPos + originalMatrix.MultiplyVector(centerOfMassLocal);

            return comp.Parent.TransformPoint(centerOfMassOriginalSpace);
        }

        public static Vector3 GetBoundsCenterOrigin(this ComponentScript component)
        {
            if (component == null)
                return Vector3.zero;

            var originalTransform = component.GetOriginalTransformation();
            var origPos = originalTransform.GetPosition();
            var origRot = originalTransform.GetRotation();

            // This is the world offset of the bounds centre from the pivot. Undoing the current
            // world rotation and then applying the original rotation re-orients the offset as it
            // would be at the original pose.
            var localCenter = component.Bounds.center - component.transform.position;

            var rotatedLocalCenter = Quaternion.Inverse(component.transform.rotation) * localCenter;
            var adjustedLocalCenter = origRot * rotatedLocalCenter;

            // Dividing by the parent's world scale converts the offset from world units into
            // Parent's local units, so it can be added to the original local position.
            var parentGlobalScale = component.Parent.lossyScale;
            adjustedLocalCenter.x *= 1.0f / parentGlobalScale.x;
            adjustedLocalCenter.y *= 1.0f / parentGlobalScale.y;
            adjustedLocalCenter.z *= 1.0f / parentGlobalScale.z;

            var boundsCenterOriginalSpace = origPos + adjustedLocalCenter;

            return component.Parent.TransformPoint(boundsCenterOriginalSpace);
        }

        public static Vector3 ClosestPoint(this ComponentScript component, Vector3 point)
        {
            var closestPoint = Vector3.zero;
            var closestDistance = float.MaxValue;
            // Distances are compared squared, which picks the same winner without square roots; if
            // no collider is enabled, the result stays Vector3.zero.
            foreach (var collider in component.Colliders)
            {
                if (!collider.enabled)
                    continue;

                var result = collider.ClosestPoint(point);
                var distance = result - point;

                if (distance.sqrMagnitude < closestDistance)
                {
                    closestPoint = result;
                    closestDistance = distance.sqrMagnitude;
                }
            }

            return closestPoint;
        }

        public static Vector3 ClosestPointOnBounds(this ComponentScript component, Vector3 point)
        {
            var closestPoint = Vector3.zero;
            var closestDistance = float.MaxValue;
            foreach (var collider in component.Colliders)
            {
                if (!collider.enabled)
                    continue;

                // Uses each collider's axis-aligned bounding box instead of its shape, so the
                // result can lie off the actual surface.
                var result = collider.ClosestPointOnBounds(point);
                var distance = result - point;

                if (distance.sqrMagnitude < closestDistance)
                {
                    closestPoint = result;
                    closestDistance = distance.sqrMagnitude;
                }
            }

            return closestPoint;
        }
    }

    public static class InternalTransformExtension
    {
        /// <summary>
        /// Reads the first three stored values as x, y and z, with no unit or axis conversion.
        /// </summary>
        public static Vector3 GetPosition(this InternalTransformation transformation)
        {
            return new Vector3(transformation.Position[0], transformation.Position[1], transformation.Position[2]);
        }

        public static Quaternion GetRotation(this InternalTransformation transformation)
        {
            return new Quaternion(transformation.Rotation[0], transformation.Rotation[1], transformation.Rotation[2], transformation.Rotation[3]);
        }

        public static Vector3 GetScale(this InternalTransformation transformation)
        {
            return new Vector3(transformation.Scale[0], transformation.Scale[1], transformation.Scale[2]);
        }
    }
}
