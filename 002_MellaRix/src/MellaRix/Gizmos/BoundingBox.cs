using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Gizmos
{
    /// <summary>
    /// A box drawn around its targets (the prefab's unit cube frame, scaled). One target gets its
    /// oriented box, which turns with it; several get the world box around all of them. With
    /// <see cref="AutoFitTarget"/> the box follows the targets as they move or are scaled.
    /// </summary>
    public class BoundingBox : Gizmo
    {
        /// <summary>Refit the box to the targets every frame.</summary>
        public bool AutoFitTarget;

        public override void Initialize(ComponentScript[] targets, Material previewMaterial = null)
        {
            base.Initialize(targets, previewMaterial);
            gameObject.name = $"Bounding Box [{Name}]";
            FitTarget();
        }

        /// <summary>Colours the box's frame.</summary>
        public void SetColor(Color color)
        {
            foreach (Renderer boxRenderer in GetComponentsInChildren<Renderer>(true))
            {
                boxRenderer.material.color = color;
            }
        }

        private void LateUpdate()
        {
            if (AutoFitTarget) FitTarget();
        }

        /// <summary>Places, turns and scales the box to enclose the targets.</summary>
        public void FitTarget()
        {
            if (Targets.Length == 1 && Targets[0] != null)
            {
                OrientedBoundingBox obb = Targets[0].GetOrientedBounds();
                Transform target = obb.Component.transform;
                SetWorldPose(target.TransformPoint(obb.Bounds.center), target.rotation, obb.ScaledSize);
                return;
            }

            Bounds? bounds = null;
            foreach (ComponentScript component in Targets)
            {
                if (component == null) continue;
                component.RecalculateBounds();
                if (bounds == null)
                {
                    bounds = component.Bounds;
                }
                else
                {
                    Bounds b = bounds.Value;
                    b.Encapsulate(component.Bounds);
                    bounds = b;
                }
            }
            if (bounds != null) SetWorldPose(bounds.Value.center, Quaternion.identity, bounds.Value.size);
        }

        private void SetWorldPose(Vector3 position, Quaternion rotation, Vector3 size)
        {
            transform.SetPositionAndRotation(position, rotation);
            Vector3 parentScale = transform.parent != null ? transform.parent.lossyScale : Vector3.one;
            transform.localScale = new Vector3(SafeDivide(size.x, parentScale.x), SafeDivide(size.y, parentScale.y),
                SafeDivide(size.z, parentScale.z));
        }

        private static float SafeDivide(float a, float b)
        {
            return Mathf.Approximately(b, 0f) ? a : a / b;
        }
    }
}
