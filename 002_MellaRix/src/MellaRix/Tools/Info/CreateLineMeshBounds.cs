/*
 * Builds the on-screen information for one component. Activate recalculates the component's
 * bounds, creates a bounding box gizmo for it, and instantiates a bounds extents display and a
 * name display from Resources, all parented under this object. Deactivate destroys the gizmo,
 * deactivates both displays and destroys their objects shortly after. It relies on references
 * stored by Activate, so Activate must run first.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Gizmos;
using MellaRix.LineMesh;
using MellaRix.Tools.Scaling;
using UnityEngine;

namespace MellaRix.Tools.Info
{
    public class CreateLineMeshBounds : MonoBehaviour
    {
        private ComponentScript _component;
        private GameObject _infoNameObject;
        private BoundsExtentsDisplay _boundsExtentsDisplay;
        private BoundingBox _boundingBoxGizmo;
        private GameObject _boundsObject;
        private InfoNameDisplay _infoNameDisplay;

        public void Activate(ComponentScript component)
        {
            _component = component;
            // Bounds are recalculated before the oriented bounds are read, so the displays match
            // the component's current geometry.
            _component.RecalculateBounds();
            var bounds = component.GetOrientedBounds();
            
            CreateBoxGizmo();
            CreateBoundsDisplay(bounds);
        }

        private void CreateBoundsDisplay(OrientedBoundingBox bounds)
        {
            // Resources.Load with "as GameObject" gives null if the asset is missing or is not a
            // GameObject, and the lines after it would then fail.
            _boundsObject = Instantiate(Resources.Load("BoundsExtentsDisplay")) as GameObject;
            _boundsObject.transform.SetParent(transform);

            _infoNameObject = Instantiate(Resources.Load("InfoNameDisplay")) as GameObject;
            _infoNameObject.transform.SetParent(transform);

            _infoNameDisplay = _infoNameObject.GetComponent<InfoNameDisplay>();
            _infoNameDisplay.Activate();
            _infoNameDisplay.SetTarget(bounds.Component);

            _boundsExtentsDisplay = _boundsObject.GetComponent<BoundsExtentsDisplay>();
            _boundsExtentsDisplay.Activate();
            _boundsExtentsDisplay.SetTarget(bounds);
        }

        private void CreateBoxGizmo()
        {
            _boundingBoxGizmo =
                GizmoManager.Instance.CreateBoundingBox(new[] { _component });
            _boundingBoxGizmo.AutoFitTarget = true;
            _boundingBoxGizmo.transform.SetParent(transform);
        }

        private void CreateLineMesh()
        {
            var obj = Instantiate(Resources.Load("LineMeshRenderer")) as GameObject;
            obj.transform.SetParent(transform);

            var lineMeshCreate = obj.GetComponent<LineMeshRenderer>();

            var boundsPoint = CreateBoundsPoint();

            lineMeshCreate.CreatePolyMesh(transform, boundsPoint);
        }

        /// <summary>
        /// Traces the axis-aligned Bounds box as one 16-point polyline. It loops around the min-z
        /// face, steps to max z, loops around the max-z face, then goes back and forth so all four
        /// z-direction edges are drawn, some edges twice. With center (0, 0, 0) and extents (1, 2,
        /// 3), the first point is (-1, -2, -3) and the second is (1, -2, -3).
        /// </summary>
        private List<Vector3[]> CreateBoundsPoint()
        {
            var boundsPoint = new List<Vector3[]>();

            var center = _component.Bounds.center;
            var extents = _component.Bounds.extents;

            boundsPoint.Add(new[]
                {
                    new Vector3(center.x - extents.x, center.y - extents.y, center.z - extents.z),
                    new Vector3(center.x + extents.x, center.y - extents.y, center.z - extents.z),
                    new Vector3(center.x + extents.x, center.y + extents.y, center.z - extents.z),
                    new Vector3(center.x - extents.x, center.y + extents.y, center.z - extents.z),
                    new Vector3(center.x - extents.x, center.y - extents.y, center.z - extents.z),
                    new Vector3(center.x - extents.x, center.y - extents.y, center.z + extents.z),
                    new Vector3(center.x + extents.x, center.y - extents.y, center.z + extents.z),
                    new Vector3(center.x + extents.x, center.y + extents.y, center.z + extents.z),
                    new Vector3(center.x - extents.x, center.y + extents.y, center.z + extents.z),
                    new Vector3(center.x - extents.x, center.y - extents.y, center.z + extents.z),
                    new Vector3(center.x + extents.x, center.y - extents.y, center.z + extents.z),
                    new Vector3(center.x + extents.x, center.y - extents.y, center.z - extents.z),
                    new Vector3(center.x + extents.x, center.y + extents.y, center.z - extents.z),
                    new Vector3(center.x + extents.x, center.y + extents.y, center.z + extents.z),
                    new Vector3(center.x - extents.x, center.y + extents.y, center.z + extents.z),
                    new Vector3(center.x - extents.x, center.y + extents.y, center.z - extents.z)
                }
            );
            return boundsPoint;
        }

        public void Deactivate()
        {
            _boundingBoxGizmo.Destroy();
            _boundsExtentsDisplay.Deactivate();
            _infoNameDisplay.Deactivate();

            // The display objects are destroyed after a 0.1 second delay, following the Deactivate
            // calls above; this object itself is not destroyed here.
            Destroy(_infoNameObject, 0.1f); 
            Destroy(_boundsObject, 0.1f); 
        }
    }
}
