/*
 * Converts a Dtk mesh into a Unity Mesh in two stages. ThreadFunction copies scaled vertex
 * positions and triangle indices into plain arrays, then OnFinished builds the Mesh from those
 * arrays and exposes it in outMesh.
 */
using LorneNex;
using UnityEngine;

namespace CAD2VR.CADImport.Threaded
{
    public class GenerateMeshThread : RoutineThread
    {
        private IDtk_Mesh inMesh;
        private float inScaleFactor;

        private Vector3[] newVertices;
        private int[] newTriangles;

        public Mesh outMesh;

        public GenerateMeshThread(IDtk_Mesh mesh, float scaleFactor)
        {
            this.inMesh = mesh;
            this.inScaleFactor = scaleFactor;
        }

        protected override void ThreadFunction()
        {
            GenerateMesh(inMesh, inScaleFactor);
        }

        private void GenerateMesh(IDtk_Mesh mesh, float scaleFactor)
        {
            int numVertices = mesh.get_nb_vertices();
            this.newVertices = new Vector3[numVertices];
            for (int i = 0; i < mesh.get_nb_vertices(); i++)
            {
                // Each coordinate is narrowed from double to float before scaling; for example,
                // 1500.0 with a factor of 0.001 gives 1.5.
                this.newVertices[i] = new Vector3(
                    (float)mesh.get_vertex_coordinate(i, 0) * scaleFactor,
                    (float)mesh.get_vertex_coordinate(i, 1) * scaleFactor,
                    (float)mesh.get_vertex_coordinate(i, 2) * scaleFactor);
            }

            // The array is sized from the whole mesh's facet count, so the per-face facet counts
            // summed below must not exceed it.
            this.newTriangles = new int[mesh.get_nb_facets() * 3];

            int numMeshFaces = mesh.get_nb_mesh_face();
            int globalIndexCounter = 0;

            // Triangles from all mesh faces are concatenated in face order; faces with 2 and 1
            // facets fill indices 0 to 8.
            for (int x = 0; x < numMeshFaces; x++)
            {
                var meshFace = mesh.get_mesh_face(x);
                for (int i = 0; i < meshFace.get_nb_facets(); i++)
                {
                    // get the 3 face vertices of the triangle
                    for (int j = 0; j < 3; j++)
                    {
                        newTriangles[globalIndexCounter] = meshFace.get_triangle_indices_vertex(i, j);
                        globalIndexCounter += 1;
                    }
                }
            }
        }

        protected override void OnFinished()
        {
            Mesh unityMesh = new Mesh();
            // Vertices are assigned before triangles because Unity checks triangle indices against
            // the current vertex count.
            unityMesh.vertices = newVertices;
            unityMesh.triangles = newTriangles;

            outMesh = unityMesh;
        }
    }
}
