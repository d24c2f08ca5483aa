/*
 * Creates one LineRenderer per polyline under the parent's cached transform. Its material comes
 * from the material selector, colored by the polyline's color or by a non-null override.
 */
using UnityEngine;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.UnityExport.Utils;
using MellaRix;

namespace CAD2VR.UnityExport.Factories
{
    public class PolylineFactory
    {
        private ImportCache<Transform> _parents;
        private MaterialSelector _materialSelector;

        public PolylineFactory(ImportCache<Transform> parents, MaterialSelector materialSelector)
        {
            _parents = parents;
            _materialSelector = materialSelector;
        }

        public LineRenderer CreatePolyline(InternalPolyline polyline, MellaRix.IData parent, OverrideContainer overrideData)
        {
            
            Transform meshParent = _parents.Get(parent.AssemblyID);

            int[] rgba = polyline.Color.RGBA;
            if (overrideData.Color != null) { rgba = overrideData.Color; }

            Material material = _materialSelector.SelectColorMaterial(rgba, false);

            // A line weight of zero or less falls back to 0.001.
            float lineThickness = 0.001f;    // "Very thin lines"
            if (polyline.LineWeight > 0)
            {
                lineThickness = polyline.LineWeight;
            }

            GameObject polylineObject = new GameObject("Polyline");
            polylineObject.transform.SetParent(meshParent);

            LineRenderer lineRenderer = polylineObject.AddComponent<LineRenderer>();
            // The line uses local space and TransformZ alignment, so it follows the object's
            // transform and faces along its z axis.
            lineRenderer.useWorldSpace = false;
            lineRenderer.widthMultiplier = lineThickness;
            lineRenderer.alignment = LineAlignment.TransformZ;
            lineRenderer.sharedMaterial = material;
            
            Vector3[] points = new Vector3[polyline.Points.Length];

            for (int i = 0; i < points.Length; i++) {

                // Points are copied as raw x, y, z values, without the scaling or axis conversion
                // that PolyMeshFactory applies.
                points[i] = new Vector3(polyline.Points[i][0], polyline.Points[i][1], polyline.Points[i][2]);

            }

            lineRenderer.positionCount = points.Length;
            // After the positions are set, Simplify drops points whose deviation from the
            // simplified line is within 0.00001.
            lineRenderer.SetPositions(points);

            // --- Smoothing attempt
            lineRenderer.Simplify(0.00001f);

            return lineRenderer;
            
        }

    }
}
