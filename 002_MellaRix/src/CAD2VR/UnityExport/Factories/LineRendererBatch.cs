/*
 * Collects line segments into one mesh drawn with MeshTopology.Lines, so many lines share a single
 * MeshFilter and MeshRenderer on this object. One of the Initialize overloads must run first,
 * because it creates the lists, the mesh and the components. AddLine then appends segments, and
 * UpdateLineMesh rebuilds the mesh from everything added so far.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace CAD2VR.UnityExport.Factories
{
    /// <summary>
    /// Unused currently, this is a implementation for batching lines in a mesh.
    /// It is not garanteed to work correctly.
    /// </summary>
    public class LineRendererBatch : MonoBehaviour
    {
        private List<int> _lineIndices;
        private List<Color> _lineColors;
        private Mesh _lineMesh;
        private MeshFilter _lineMeshFilter;
        private List<Vector3> _linePositions;
        private MeshRenderer _lineMeshRenderer;
        /// <summary>
        /// Counts vertices rather than lines: it rises by 2 per AddLine, so the third line uses
        /// indices 4 and 5.
        /// </summary>
        private int _currentLineCount = 0;

        public void Initialize(Material material)
        {
            _linePositions = new List<Vector3>();
            _lineColors = new List<Color>();
            _lineIndices = new List<int>();

            _lineMesh = new Mesh();

            // Create a MeshFilter and a MeshRenderer for the combined line mesh
            _lineMeshFilter = gameObject.AddComponent<MeshFilter>();
            _lineMeshFilter.mesh = _lineMesh;

            _lineMeshRenderer = gameObject.AddComponent<MeshRenderer>();
            _lineMeshRenderer.material = material;
        }
        public void Initialize(Color color, float thickness)
        {
            _linePositions = new List<Vector3>();
            _lineColors = new List<Color>();
            _lineIndices = new List<int>();

            _lineMesh = new Mesh();

            // Create a MeshFilter and a MeshRenderer for the combined line mesh
            _lineMeshFilter = gameObject.AddComponent<MeshFilter>();
            _lineMeshFilter.mesh = _lineMesh;

            _lineMeshRenderer = gameObject.AddComponent<MeshRenderer>();
            // Builds its own material from the named shader and sets its _Color and _Thickness
            // properties, instead of taking a material from the caller as the other overload does.
            _lineMeshRenderer.material = new Material(Shader.Find("Custom/LineShader"));
            _lineMeshRenderer.material.SetColor("_Color", color);
            _lineMeshRenderer.material.SetFloat("_Thickness", thickness);
        }

        public void AddLine(Vector3 start, Vector3 end, Color color)
        {
            _linePositions.Add(start);
            _linePositions.Add(end);
            _lineColors.Add(color);
            _lineColors.Add(color);
            _lineIndices.Add(_currentLineCount++);
            _lineIndices.Add(_currentLineCount++);
        }

        public void UpdateLineMesh()
        {
            // Clearing first lets the vertex count change between updates; the mesh is rebuilt
            // from the full lists each time, not only from lines added since the last update.
            _lineMesh.Clear();
            _lineMesh.SetVertices(_linePositions);
            _lineMesh.SetColors(_lineColors);
            _lineMesh.SetIndices(_lineIndices.ToArray(), MeshTopology.Lines, 0);
            // Passing false keeps the mesh data readable on the CPU after upload.
            _lineMesh.UploadMeshData(false);
        }
    }
}
