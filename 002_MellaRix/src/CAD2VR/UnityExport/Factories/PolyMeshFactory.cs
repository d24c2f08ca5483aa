/*
 * Draws a set of polylines as batched line meshes. CreatePolyMesh stores the polylines, parent and
 * override data in fields, and PolyMesh then turns each pair of neighbouring points into one
 * segment added to a LineRendererBatch. Batches hang under a new container below the parent's
 * cached transform. A new batch starts whenever the color changes or the current batch holds
 * maxLinesPerBatch segments, and each batch is finalized with UpdateLineMesh before it is left.
 * Finally the container is rotated and mirrored.
 */
using UnityEngine;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.UnityExport.Utils;
using MellaRix;

namespace CAD2VR.UnityExport.Factories
{
    public class PolyMeshFactory : MonoBehaviour
    {
        private ImportCache<Transform> _parents;

        public Material lineMaterial;
        
        private InternalPolyline[] _polyline;
        private MellaRix.IData _parent;
        private OverrideContainer _overrideData;
        /// <summary>
        /// Color of the current batch. It persists between calls, but the first polyline of each
        /// call still gets a fresh batch because the batch variable starts null.
        /// </summary>
        private Color color;

        /// <summary>
        /// Segment cap per batch. For example, one polyline of 6000 points gives 5999 segments,
        /// split into batches of 2500, 2500 and 999.
        /// </summary>
        public int maxLinesPerBatch = 2500;
        public PolyMeshFactory(ImportCache<Transform> parents, MaterialSelector materialSelector)
        {
            _parents = parents;
        }
        
        public void CreatePolyMesh(InternalPolyline[] polyline, MellaRix.IData parent, OverrideContainer overrideData)
        {
            _polyline = polyline;
            _parent = parent;
            _overrideData = overrideData;
            PolyMesh();

        }

        private LineRendererBatch GetNewLine(Transform parentTransform, Color color, float thickness)
        {
            GameObject polylineObject = new GameObject("PolyMeshElement");
            polylineObject.transform.SetParent(parentTransform);
            LineRendererBatch lineRendererBatch = polylineObject.AddComponent<LineRendererBatch>();
            lineRendererBatch.Initialize(color, thickness);
            return lineRendererBatch;
        }


        private void PolyMesh()
        {
            Transform meshParent = _parents.Get(_parent.AssemblyID);
            GameObject polyMeshObject = new GameObject("PolyMeshContainer");
            polyMeshObject.transform.SetParent(meshParent);

            LineRendererBatch currentLineRendererBatch = null;

            int linesInCurrentBatch = 0;

            for (int i = 0; i < _polyline.Length; i++)
            {



                int[] rgba = _polyline[i].Color.RGBA;
                // A non-null override color replaces each polyline's own color.
                if (_overrideData.Color != null) { rgba = _overrideData.Color; }



                Color newColor = GetColor(rgba);

                // A batch keeps the line weight of the polyline that opened it, and later
                // polylines of the same color add to it with that weight. The batch is opened
                // before the point-count check, so a color change on a polyline with fewer than
                // two points still starts a new batch.
                if (newColor != color || currentLineRendererBatch == null)
                {
                
                    color = newColor;
                    linesInCurrentBatch = 0;

                    if (currentLineRendererBatch != null)
                    {
                        currentLineRendererBatch.UpdateLineMesh();
                    }


                    currentLineRendererBatch = GetNewLine(polyMeshObject.transform, newColor, _polyline[i].LineWeight);

                }


                // A polyline with fewer than two points has no segments and is skipped; the
                // remaining polylines are still processed.
                if (_polyline[i].Points.Length < 2) {

                    continue;

                }

                // n points give n - 1 segments, each from point j to point j + 1, converted with
                // scale 1.
                for (int j = 0; j < _polyline[i].Points.Length - 1; j++)
                {



                    if (linesInCurrentBatch >= maxLinesPerBatch)
                    {
                        linesInCurrentBatch = 0;
                        if (currentLineRendererBatch != null)
                        {
                            currentLineRendererBatch.UpdateLineMesh();
                        }
                        currentLineRendererBatch = GetNewLine(polyMeshObject.transform, newColor, _polyline[i].LineWeight);
                    }

                    linesInCurrentBatch++;

                    currentLineRendererBatch.AddLine(UnityConverter.ConvertPosition(_polyline[i].Points[j], 1, true), 
                        UnityConverter.ConvertPosition(_polyline[i].Points[j + 1], 1, true), newColor);
                }

            }

            if (currentLineRendererBatch != null)
            {
                currentLineRendererBatch.UpdateLineMesh();

            }

            ConvertToComponentTransformation(polyMeshObject.transform);  // da warens zuvor rotiert und gespiegelt 
        }

        /// <summary>
        /// Negating x and w gives the same rotation as (x, -y, -z, w), since q and -q encode one
        /// rotation. Together with the negated local x scale, this mirrors the container along x.
        /// </summary>
        private void ConvertToComponentTransformation(Transform transform)
        {
            //Goal: Transformation mapping from Rhino to Unity
            // Two steps: Reorient the object and mirror the object
            //stufe 1 objekt drehen:
            Quaternion q = transform.rotation;
            transform.rotation = new Quaternion(-q.x, q.y, q.z, -q.w);
            //stufe 2 spiegeln
            Vector3 sc = transform.localScale;
            transform.localScale = new Vector3(-sc.x, sc.y, sc.z);
        }

        /// <summary>
        /// Maps 0 to 255 channels to the range 0 to 1, and the zero branches give the same value as
        /// the division. For example, {255, 128, 0} gives (1, about 0.502, 0) with alpha 1, because
        /// only three values were given.
        /// </summary>
        private Color GetColor(int[] rgba)
        {
            Color color;
            color = new Color();
            if (rgba[0] == 0) { 
                color.r = 0.0f;
            } else {
                color.r = rgba[0] / 255f;
            }
            if (rgba[1] == 0) { 
                color.g = 0.0f;
            } else {
                color.g = rgba[1] / 255f;
            }
            if (rgba[2] == 0) { 
                color.b = 0.0f;
            } else {
                color.b = rgba[2] / 255f;
            }

            if (rgba.Length > 3)
            {
                if (rgba[3] == 0) { 
                    color.a = 0.0f;
                } else {
                    color.a = rgba[3] / 255f;
                }
            }
            else { color.a = 1.0f; }
            return color;
        }
    }
}
