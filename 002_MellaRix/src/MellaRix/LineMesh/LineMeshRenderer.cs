/*
 * Builds line meshes from polylines, where each pair of consecutive points becomes one segment.
 * Segments go into LineRendererBatch children of this object. A batch is finished with
 * UpdateLineMesh once it holds MaxLinesPerBatch segments or the input ends. CreatePolyMesh is the
 * entry point: it stores the target transform and builds at once, and afterwards the target's
 * rotation and X scale are mirrored. Segments take the colour of their batch's material.
 */
using UnityEngine;
using CAD2VR.UnityExport.Factories;
using CAD2VR.UnityExport;
using System.Collections.Generic;



namespace MellaRix.LineMesh
{
    public class LineMeshRenderer : MonoBehaviour
    {
        /// <summary>
        /// Counts segments, not polylines. Example: 6000 segments with a limit of 2500 give batches
        /// of 2500, 2500 and 1000.
        /// </summary>
        public int MaxLinesPerBatch = 2500;
        public float LineWeight = 0.5f;
        /// <summary>
        /// Each array is one polyline; n points make n−1 segments, and arrays with fewer than two
        /// points are skipped.
        /// </summary>
        public List<Vector3[]> LinePoint = new List<Vector3[]>();
        /// <summary>
        /// Taken from the batch material in GetNewLine and used for every segment added to that
        /// batch.
        /// </summary>
        private Color color;
        public Material SpecialMaterial;
        public Material Material;

        private Transform _parentTransform;

        /// <summary>
        /// Replaces LinePoint with the given list, without copying it, and builds immediately. The
        /// transform passed here is the one mirrored at the end.
        /// </summary>
        public void CreatePolyMesh(Transform transform, List<Vector3[]> polyline)
            {
                _parentTransform = transform;
           
            LinePoint = polyline;
      
                PolyMesh();
            }

        /// <summary>
        /// Each batch is instantiated from the "LineRendererBatch" resource. Without
        /// SpecialMaterial, every batch gets its own instance of the default material; with it, all
        /// batches share that material. Material and color are overwritten on each call.
        /// </summary>
        private LineRendererBatch GetNewLine()
        {
            GameObject LineGameObject = Instantiate(Resources.Load("LineRendererBatch")) as GameObject;
            LineGameObject.transform.SetParent(this.transform);
            if (SpecialMaterial == null)
            {
                Material = Instantiate(Resources.Load("LineMeshRendererMaterial")) as Material;
            }
            else
            {
                Material = SpecialMaterial;
            }

            color = Material.color;

            LineRendererBatch line = LineGameObject.GetComponent<LineRendererBatch>();
                line.Initialize(Material);

                return line;
            }

        private void PolyMesh()
        {
            LineRendererBatch currBatch = null;
            var linesInRendererBatch = 0;
            for (int i = 0; i < LinePoint.Count; i++)
            {
                // Creates the first batch on the first polyline, even one that is skipped below.
                // Later batches come only from the limit check in the inner loop.
                if (currBatch == null)
                    {
                        linesInRendererBatch = 0;
                    if (currBatch != null)
                    {
                        currBatch.UpdateLineMesh();
                    }
                    currBatch = GetNewLine();
                }

                if (LinePoint[i].Length < 2)
                {
                    continue;
                }

                for (int j = 0; j < LinePoint[i].Length - 1; j++)
                {
                    // The limit is checked before adding, so a full batch is closed and a new one
                    // started before the next segment goes in.
                    if (linesInRendererBatch >= MaxLinesPerBatch)
                    {
                        linesInRendererBatch = 0;
                        if (currBatch != null)
                        {
                            currBatch.UpdateLineMesh();
                        }
                        currBatch = GetNewLine();
                    }

                    linesInRendererBatch++;

                    // Both endpoints pass through UnityConverter.ConvertPosition as float triples.
                    currBatch.AddLine(UnityConverter.ConvertPosition(ToFloatArray(LinePoint[i][j]), 1f, true), UnityConverter.ConvertPosition(ToFloatArray(LinePoint[i][j + 1]), 1f, true), color);

                }
            }

            // Closes the last, possibly partly filled batch. With an empty LinePoint no batch
            // exists, but the parent is still mirrored.
            if (currBatch != null)
            {
                currBatch.UpdateLineMesh();
            }
            ConvertToComponentTransformation(_parentTransform);
        }


        public float[] ToFloatArray(Vector3 vector)
        {
            return new float[] { vector.x, vector.y, vector.z };
        }



        /// <summary>
        /// Negating x and w of the rotation, together with the X scale, mirrors the transform along
        /// X. Applying it twice restores the original, so a second CreatePolyMesh on the same
        /// parent undoes the mirroring.
        /// </summary>
        private void ConvertToComponentTransformation(Transform transform)
        {
            Quaternion oldRotation = transform.rotation;
            transform.rotation = new Quaternion(-oldRotation.x, oldRotation.y, oldRotation.z, -oldRotation.w);
            Vector3 oldScale = transform.localScale;
            transform.localScale = new Vector3(-oldScale.x, oldScale.y, oldScale.z);
        }

        private Color GetColor(int[] rgba)
        {
            Color newColor = new Color();
            if (rgba[0] == 0)
            {
                newColor.r = 0;
            }
            else
            {
                newColor.r = 255 / rgba[0];
            }

            if (rgba[1] == 0)
            {
                newColor.g = 0;
            }
            else
            {
                newColor.g = 255 / rgba[1];
            }

            if (rgba[2] == 0)
            {
                newColor.b = 0;
            }
            else
            {
                newColor.b = 255 / rgba[2];
            }

            if (rgba.Length > 3)
            {
                if (rgba[3] == 0)
                {
                    newColor.a = 0;
                }
                else
                {
                    newColor.a = 255 / rgba[3];
                }

            }
            else
            {
                newColor.a = 1;
            }

            return newColor;
        }
    }
}
