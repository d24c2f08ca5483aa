/*
 * Turns CAD mesh, collider, transform and color data into Unity types and converts positions,
 * rotations and scales back from Unity. The main mesh path goes from an InternalMesh through
 * ConvertMesh, or through MeshSplitter's InitMesh and SplitMesh, to uMesh parts, which CreateMesh
 * merges into a single Mesh with one sub mesh per part. Collider meshes go through
 * ConvertMeshCollider and carry only vertices and triangles. Each conversion switches handedness
 * by negating X and, for meshes, swaps the last two indices of every triangle. The only shared
 * state is MeshSplitter.maxNumberOfVertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.UnityExport.Utils;
using UnityEngine;
using UnityEngine.Rendering;

namespace CAD2VR.UnityExport
{
    internal static class MeshSplitter
    {
        /// <summary>
        /// Holds a mesh as plain float arrays while MeshSplitter cuts it into parts; each vertex,
        /// normal and UV is one small array.
        /// </summary>
        internal struct pMesh
        {
            public float[][] vertices;
            public int[] triangles;
            public float[][] normals;
            /// <summary>
            /// Normals and UVs count as present only when there is exactly one per vertex. A null
            /// or shorter array leaves the flag false, and the data is then ignored.
            /// </summary>
            public bool hasNormals;
            public float[][] uvs;
            public bool hasUVs;

            public pMesh(float[][] vertices, int[] triangles, float[][] normals, float[][] uvs)
            {
                this.vertices = vertices;
                this.triangles = triangles;
                this.normals = normals;
                hasNormals = (normals != null && normals.Length == vertices.Length);
                this.uvs = uvs;
                hasUVs = (uvs != null && uvs.Length == vertices.Length);
            }
        }

        /// <summary>
        /// Vertex limit per part for SplitMesh. It is static, so a change affects every later
        /// split. At int.MaxValue only the first triangle starts a part, so the whole mesh stays in
        /// one part.
        /// </summary>
        internal static int maxNumberOfVertices = int.MaxValue;

        /// <summary>
        /// Walks the triangle list three indices at a time and copies each triangle into the
        /// current part, re-indexing its vertices. Before a triangle is added, a new part is
        /// started if the current one has more than maxNumberOfVertices - 3 vertices. For example,
        /// with a limit of 6, a part holding 4 vertices is closed. The check runs before the
        /// triangle's up to three new vertices are added.
        /// </summary>
        internal static pMesh[] SplitMesh(pMesh mesh)
        {
            var pMeshVerts = new List<List<float[]>>(); // List of MeshData
            var pMeshTris = new List<List<int>>(); // Tris of MeshData
            var pMeshNormals = new List<List<float[]>>(); //Normals of MeshData
            var pMeshUVs = new List<List<float[]>>(); //UV of MeshData

            // Maps an original vertex index to its index within the current part. It is reset for
            // each new part, so a vertex shared across a part boundary is copied into both parts.
            var vertexReplace = new Dictionary<int, int>();

            for (int i = 0; i < mesh.triangles.Length; i += 3)
            {
                if (pMeshVerts.Count == 0 || pMeshVerts[pMeshVerts.Count - 1].Count > maxNumberOfVertices - 3) // Check if vertices still fits in Array
                {
                    pMeshVerts.Add(new List<float[]>());
                    pMeshTris.Add(new List<int>());
                    pMeshNormals.Add(new List<float[]>());
                    pMeshUVs.Add(new List<float[]>());
                    vertexReplace = new Dictionary<int, int>();
                }

                // Loop through Triangles
                for (int j = i; j < i + 3; j++)
                {
                    // Check if Point was already updated
                    if (!vertexReplace.ContainsKey(mesh.triangles[j]))
                    {
                        // The new local index is the current vertex count of the part. For
                        // example, original vertices 7, 3, 9 become 0, 1, 2, and a later use of 3
                        // reuses 1.
                        vertexReplace.Add(mesh.triangles[j], pMeshVerts[pMeshVerts.Count - 1].Count());

                        pMeshVerts[pMeshVerts.Count - 1].Add(mesh.vertices[mesh.triangles[j]]);

                        if (mesh.hasNormals)
                        {
                            // The four lists are always added together, so the vertex list count
                            // also selects the matching normal and UV list.
                            pMeshNormals[pMeshVerts.Count - 1].Add(mesh.normals[mesh.triangles[j]]);
                        }
                        if (mesh.hasUVs)
                        {
                            pMeshUVs[pMeshVerts.Count - 1].Add(mesh.uvs[mesh.triangles[j]]);
                        }
                    }

                    pMeshTris[pMeshTris.Count - 1].Add(vertexReplace[mesh.triangles[j]]);
                }
            }

            var result = new List<pMesh>();

            for (int i = 0; i < pMeshVerts.Count; i++)
            {
                // Parts built without normals or UVs get empty arrays here, so their pMesh flags
                // come out false.
                result.Add(new pMesh(
                    pMeshVerts[i].ToArray(),
                    pMeshTris[i].ToArray(),
                    pMeshNormals[i].ToArray(),
                    pMeshUVs[i].ToArray()
                ));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Builds a pMesh from an InternalMesh by storing each vertex's, normal's and UV's Values
        /// array. Normals and UVs become empty arrays unless there is one per vertex.
        /// </summary>
        internal static pMesh InitMesh(InternalMesh mesh)
        {
            var hasNormals = (mesh.Normals != null && mesh.Normals.Length == mesh.Vertices.Length);
            var hasUVs = (mesh.UVs != null && mesh.UVs.Length == mesh.Vertices.Length);

            var newVerts = new float[mesh.Vertices.Length][];
            var newNormals = hasNormals ? new float[mesh.Vertices.Length][] : Array.Empty<float[]>();
            var newUVs = hasUVs ? new float[mesh.Vertices.Length][] : Array.Empty<float[]>();

            for (int i = 0; i < newVerts.Length; i++)
            {
                newVerts[i] = mesh.Vertices[i].Values;
                if (hasNormals)
                {
                    newNormals[i] = mesh.Normals[i].Values;
                }
                if (hasUVs)
                {
                    newUVs[i] = mesh.UVs[i].Values;
                }
            }

            return new pMesh(newVerts, mesh.Triangles, newNormals, newUVs);
        }
    }

    /// <summary>
    /// Unity-typed mesh part produced by ConvertMesh or SplitMesh and consumed by CreateMesh.
    /// </summary>
    public struct uMesh
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector3[] normals;
        public Vector2[] uvs;

        public uMesh(Vector3[] vertices, int[] triangles, Vector3[] normals, Vector2[] uvs)
        {
            this.vertices = vertices;
            this.triangles = triangles;
            this.normals = normals;
            this.uvs = uvs;
        }
    }

    public static class UnityConverter
    {
        /// <summary>
        /// Converts every collider of the mesh, in order, into its own Unity Mesh. An empty
        /// collider list gives an empty array.
        /// </summary>
        public static Mesh[] ConvertMeshColliders(this InternalMesh mesh)
        {
            Mesh[] unityMeshes = new Mesh[mesh.Colliders.Count];

            for (int i = 0; i < mesh.Colliders.Count; i++)
            {
                unityMeshes[i] = ConvertMeshCollider(mesh.Colliders[i]);
            }

            return unityMeshes;
        }

        public static Mesh ConvertToUnityMesh(this InternalMeshCollider meshCollider)
        {
            return ConvertMeshCollider(meshCollider);
        }

        /// <summary>
        /// Builds a collider Mesh from positions and triangles only. ConvertPosition scales by
        /// 0.001 and negates X, so a vertex [1000, 0, 0] becomes (-1, 0, 0).
        /// </summary>
        public static Mesh ConvertMeshCollider(InternalMeshCollider meshCollider)
        {
            Vector3[] resultingVertices = new Vector3[meshCollider.Vertices.Length];
            int[] resultingTriangles = new int[meshCollider.Triangles.Length];

            // Only vertices and triangles are important to create a mesh collider.
            int numberOfVertices = resultingVertices.Length;
            int numberOfIndices = meshCollider.Triangles.Length;
            int iterations = numberOfVertices > numberOfIndices ? numberOfVertices : numberOfIndices;

            for (int i = 0; i < iterations; i++)
            {
                if (i < numberOfVertices)
                {
                    var position = meshCollider.Vertices[i].Values;
                    resultingVertices[i] = ConvertPosition(position);
                }

                // offer possible to skip triangle creation
                if (i < numberOfIndices)
                {
                    // Copies a whole triangle at its first index. The index count is assumed to be
                    // a multiple of 3; otherwise i + 1 or i + 2 goes out of range. The winding is
                    // flipped, as in ConvertMesh.
                    if (i % 3 == 0)
                    {
                        resultingTriangles[i] = meshCollider.Triangles[i];
                        resultingTriangles[i + 1] = meshCollider.Triangles[i + 2];
                        resultingTriangles[i + 2] = meshCollider.Triangles[i + 1];
                    }
                }
            }

            return new Mesh
            {
                vertices = resultingVertices,
                triangles = resultingTriangles,
            };
        }

        /// <summary>
        /// Merges the uMesh parts into one Mesh, with part i becoming sub mesh i. The parts'
        /// vertex, normal and UV arrays are joined end to end.
        /// </summary>
        public static Mesh CreateMesh(uMesh[] meshes)
        {
            var subMeshVertices = new Vector3[meshes.Length][];
            var subMeshNormals = new Vector3[meshes.Length][];
            var subMeshUvs = new Vector2[meshes.Length][];

            var triangles = 0;
            // 16-bit indices are kept unless the merged mesh has more than 65535 vertices.
            IndexFormat indexFormat = IndexFormat.UInt16;

            for (int i = 0; i < meshes.Length; i++)
            {
                subMeshVertices[i] = meshes[i].vertices;
                subMeshNormals[i] = meshes[i].normals;
                subMeshUvs[i] = meshes[i].uvs;

                triangles += meshes[i].triangles.Length;

                // Each sub mesh's own count is checked here; the merged total is checked after
                // merging.
                if (subMeshVertices[i].Length > 65535)
                {
                    indexFormat = IndexFormat.UInt32;
                }
            }

            Vector3[] vertices = MergeArrays(subMeshVertices);
            if (vertices.Length > 65535)
            {
                indexFormat = IndexFormat.UInt32;
            }
            Vector3[] normals = MergeArrays(subMeshNormals);

            // When no part has normals, a zero-filled array, one entry per vertex, is created, so
            // the length check below passes and the mesh gets zero normals.
            if (normals.Length == 0)
            {
                normals = new Vector3[vertices.Length];
            }

            for (int i = 0; i < vertices.Length; i++)
            {
                // Only X is tested. A vertex whose X is NaN is logged and moved to the origin.
                if (float.IsNaN(vertices[i].x))
                {
                    Debug.Log("vertices no value = " + vertices[i]);
                    vertices[i] = Vector3.zero;
                }
            }

            Vector2[] uvs = MergeArrays(subMeshUvs);

            Mesh mesh = new Mesh();
            // The index format is set before vertices and triangles are assigned, so that indices
            // above 65535 can be stored when 32-bit indices are needed.
            mesh.indexFormat = indexFormat;
            mesh.vertices = vertices;
            mesh.subMeshCount = meshes.Length;

            if (normals.Length == vertices.Length)
            {
                mesh.normals = normals;
            }
            // UVs are set only when the merged count equals the vertex count; if only some parts
            // have UVs, the mesh gets none.
            if (uvs.Length == vertices.Length)
            {
                mesh.uv = uvs;
            }

            int triangleIndex = 0;
            int verticeIndex = 0;
            for (int i = 0; i < meshes.Length; i++)
            {
                var prim = meshes[i];
                int[] primTri = prim.triangles;

                // Each part's triangle indices are local to that part. The base vertex offset maps
                // them into the merged array: with parts of 4 and 6 vertices, index 0 of sub mesh
                // 1 refers to merged vertex 4. Bounds are not recalculated here.
                mesh.SetTriangles(primTri, triangleIndex, false, verticeIndex);
                verticeIndex += prim.vertices.Length;
                triangleIndex++;
            }

            return mesh;
        }

        /// <summary>
        /// Concatenates the arrays in the order given; for example [a, b] and [c] give [a, b, c].
        /// The total length is computed first, so the result is allocated once.
        /// </summary>
        public static T[] MergeArrays<T>(params T[][] arrays)
        {
            int totalLength = 0;
            for (var i = 0; i < arrays.Length; i++)
            {
                totalLength += arrays[i].Length;
            }
            T[] merged = new T[totalLength];

            int currentMergedIndex = 0;
            for (int i = 0; i < arrays.Length; i++)
            {
                for (int j = 0; j < arrays[i].Length; j++)
                {
                    merged[currentMergedIndex] = arrays[i][j];
                    currentMergedIndex++;
                }
            }
            return merged;
        }

        /// <summary>
        /// Converts one InternalMesh in a single pass. The loop runs to the larger of the vertex
        /// count and the index count, so vertices and triangles are filled in the same loop. Unlike
        /// ConvertPosition, the positions are not scaled, only mirrored.
        /// </summary>
        public static uMesh ConvertMesh(InternalMesh iMesh)
        {
            var iTriangles = iMesh.Triangles;
            var iVertices = iMesh.Vertices;
            var iNormals = iMesh.Normals;
            var iUvs = iMesh.UVs;

            var hasNormals = (iNormals != null && iNormals.Length == iVertices.Length);
            var hasUVs = (iUvs != null && iUvs.Length == iVertices.Length);

            var vertices = new Vector3[iVertices.Length];
            var triangles = new int[iTriangles.Length];
            var normals = hasNormals ? new Vector3[iNormals.Length] : Array.Empty<Vector3>();
            var uvs = hasUVs ? new Vector2[iUvs.Length] : Array.Empty<Vector2>();

            var iterations = iVertices.Length > iTriangles.Length ? iVertices.Length : iTriangles.Length;

            for (int i = 0; i < iterations; i++)
            {
                if (i < iVertices.Length)
                {
                    var vertice = iVertices[i].Values;
                    vertices[i] = new Vector3(-vertice[0], vertice[1], vertice[2]); // Exclusive change from right-handed to left-handed coordinate system

                    if (hasNormals)
                    {
                        var normal = iNormals[i].Values;
                        normals[i] = new Vector3(-normal[0], normal[1], normal[2]);
                    }

                    if (hasUVs)
                    {
                        var uv = iUvs[i].Values;
                        // The U coordinate is negated here, while SplitMesh keeps UVs as they are.
                        uvs[i] = new Vector2(-uv[0], uv[1]);
                    }
                }

                if (i < iTriangles.Length)
                {
                    // Negating X mirrors the mesh and reverses the winding, so the last two
                    // indices are swapped to keep faces pointing outward: (0, 1, 2) becomes (0, 2,
                    // 1).
                    if (i % 3 == 0)
                    {
                        triangles[i] = iTriangles[i];
                        triangles[i + 1] = iTriangles[i + 2];       // flip triangles
                        triangles[i + 2] = iTriangles[i + 1];       // flip triangles
                    }
                }
            }

            return new uMesh(vertices, triangles, normals, uvs);
        }

        /// <summary>
        /// Splits the mesh with MeshSplitter and converts each part to a uMesh, negating X on
        /// vertices and normals. The flags passed in, not the pMesh flags, decide whether normal
        /// and UV arrays are allocated. Normals are renormalized after mirroring.
        /// </summary>
        private static uMesh[] SplitMesh(InternalMesh iMesh, bool hasNormals, bool hasUVs)
        {
            var pMesh = MeshSplitter.InitMesh(iMesh);
            var pMeshData = MeshSplitter.SplitMesh(pMesh);
            uMesh[] uMeshData = new uMesh[pMeshData.Length];

            // Covert ProxyMesh to UnityMesh
            for (int i = 0; i < pMeshData.Length; i++)
            {
                var uVertices = new Vector3[pMeshData[i].vertices.Length];
                var uNormals = hasNormals ?
                                new Vector3[pMeshData[i].normals.Length] :
                                Array.Empty<Vector3>();
                var uUvs = hasUVs ?
                            new Vector2[pMeshData[i].uvs.Length] :
                            Array.Empty<Vector2>();

                for (int x = 0; x < pMeshData[i].vertices.Length; x++)
                {
                    var xVal = pMeshData[i].vertices[x][0];
                    var yVal = pMeshData[i].vertices[x][1];
                    var zVal = pMeshData[i].vertices[x][2];

                    uVertices[x] = new Vector3(-xVal, yVal, zVal); // Exclusive change from right-handed to left-handed coordinate system

                    if (hasNormals)
                    {
                        uNormals[x] = new Vector3(
                                        -pMeshData[i].normals[x][0],
                                        pMeshData[i].normals[x][1],
                                        pMeshData[i].normals[x][2]).normalized;
                    }

                    if (hasUVs)
                    {
                        uUvs[x] = new Vector2(pMeshData[i].uvs[x][0], pMeshData[i].uvs[x][1]);
                    }
                }

                var uTriangles = new int[pMeshData[i].triangles.Length];
                // Swaps the last two indices of each triangle to undo the winding reversal caused
                // by negating X, as ConvertMesh does.
                for (int t = 0; t < uTriangles.Length; t += 3)
                {
                    uTriangles[t] = pMeshData[i].triangles[t];
                    // Swapping cube directions
                    uTriangles[t + 1] = pMeshData[i].triangles[t + 2];
                    uTriangles[t + 2] = pMeshData[i].triangles[t + 1];
                }
                uMeshData[i] = new uMesh(uVertices, uTriangles, uNormals, uUvs);
            }

            return uMeshData;
        }

        /// <summary>
        /// Mirrors positions on X without scaling, as the mesh conversions do.
        /// </summary>
        private static Vector3[] ConvertVertices(MeshSplitter.pMesh mesh)
        {
            var vertices = new Vector3[mesh.vertices.Length];

            for (var i = 0; i < mesh.vertices.Length; i++)
            {
                vertices[i] = new Vector3(-mesh.vertices[i][0], mesh.vertices[i][1], mesh.vertices[i][2]);   // Exclusive change from right-handed to left-handed coordinate system
            }

            return vertices;
        }

        private static Vector3[] ConvertVertices(InternalMesh mesh)
        {
            var vertices = new Vector3[mesh.Vertices.Length];

            for (var i = 0; i < mesh.Vertices.Length; i++)
            {
                vertices[i] = new Vector3(-mesh.Vertices[i].Values[0], mesh.Vertices[i].Values[1], mesh.Vertices[i].Values[2]); // Exclusive change from right-handed to left-handed coordinate system
            }

            return vertices;
        }

        /**
         * Converts from Cad-Connect Color to unity color
        */
        public static Color ConvertColor(int[] color, out bool hasTransparency)
        {
            // Any of the first three channels set to -1 means the CAD color is undefined, and gray
            // is returned. hasTransparency is still computed first, so the out value is set on
            // both paths.
            bool noColor = false;
            // Check if any value is -1
            for (int i = 0; i < 3; i++)
            {
                if (color[i] == -1) noColor = true;
            }

            // Check for RGBA mode
            hasTransparency = color.Length == 4 && (0 <= color[3] && color[3] < 255);

            // Handle no Color values
            if (noColor)
            {
                return Color.gray;
            }
            else
            {
                // Channels are 0 to 255. For example [255, 0, 0, 128] gives red with alpha about
                // 0.502 and hasTransparency true, while alpha 255 or a three-value color gives
                // alpha 1.
                return new Color(color[0] / 255.0f, color[1] / 255.0f, color[2] / 255.0f, hasTransparency ? color[3] / 255.0f : 1);
            }
        }

        /**
         * Converts from CAD Connect position to unity position
        */
        public static Vector3 ConvertPosition(this float[] position, float scaleFactor = 0.001f, bool changeCoordSystem = true)
        {
            // The scale factor is applied only together with the handedness change. With the
            // defaults, [1000, 2000, -500] becomes (-1, 2, -0.5); with changeCoordSystem false,
            // the values pass through unchanged.
            return new Vector3(changeCoordSystem ? -position[0] : position[0], position[1], position[2]) * (changeCoordSystem ? scaleFactor : 1.0f);
        }

        /**
         * Converts from CAD Connect position to unity position
        */
        public static Vector3 ConvertPosition(this InternalVector3 vector, float scaleFactor = 0.001f, bool changeCoordSystem = true)
        {
            return vector.Values.ConvertPosition(scaleFactor, changeCoordSystem);
        }

        /**
         *  Converts from unity position to CAD Connect position
        */
        public static float[] ConvertPosition(this Vector3 position, bool changeCoordSystem = true)
        {
            // Inverse of the float[] overload with its defaults: (-1, 2, -0.5) becomes [1000,
            // 2000, -500]. The factor is fixed at 1000, so it only inverts a scale factor of
            // 0.001.
            if (changeCoordSystem)
            {
                position *= 1000.0f;
            }
            return new float[3] { changeCoordSystem ? -position.x : position.x, position.y, position.z };
        }

        /// <summary>
        /// Same mapping as the float[] overload but stays a Vector3; the factor is applied only
        /// when changing coordinate systems.
        /// </summary>
        public static Vector3 ConvertPositionToVector3(this Vector3 position, float scaleFactor = 0.001f, bool changeCoordSystem = true)
        {
            if (changeCoordSystem)
            {
                position *= scaleFactor;
            }
            return new Vector3(changeCoordSystem ? -position.x : position.x, position.y, position.z);
        }

        /**
         * Converts from CAD Connect rotation to unity rotation
        */
        public static Quaternion ConvertRotation(this float[] rotation, bool changeCoordSystem = true)
        {
            // Negates x and w. Because q and -q describe the same rotation, this equals (x, -y,
            // -z, w), which is the rotation mirrored to match the negated X axis. Applying it
            // twice returns the input, so the same formula serves both directions.
            return new Quaternion(changeCoordSystem ? -rotation[0] : rotation[0], rotation[1], rotation[2], changeCoordSystem ? -rotation[3] : rotation[3]);
        }

        /**
         * Converts from CAD Connect rotation to unity rotation
        */
        public static Quaternion ConvertRotation(this InternalVector4 quaternion, bool changeCoordSystem = true)
        {
            return quaternion.Values.ConvertRotation(changeCoordSystem);
        }

        /**
         *  Converts from unity rotation to CAD Connect rotation
        */
        public static float[] ConvertRotation(this Quaternion rotation, bool changeCoordSystem = true)
        {
            // Uses the same x and w negation as the forward conversion, since that mapping is its
            // own inverse.
            return new float[4] { changeCoordSystem ? -rotation.x : rotation.x, rotation.y, rotation.z, changeCoordSystem ? -rotation.w : rotation.w };
        }

        public static Quaternion ConvertRotationToQuaternion(this Quaternion rotation, bool changeCoordSystem = true)
        {
            return new Quaternion(changeCoordSystem ? -rotation.x : rotation.x, rotation.y, rotation.z, changeCoordSystem ? -rotation.w : rotation.w);
        }

        /**
         * Converts from CAD Connect scale to unity scale
        */
        public static Vector3 ConvertScale(this float[] scale)
        {
            // Scale is copied component by component with no sign change, because mirroring X does
            // not change scale magnitudes.
            return new Vector3(scale[0], scale[1], scale[2]);
        }

        /**
         * Converts from CAD Connect scale to unity scale
        */
        public static Vector3 ConvertScale(this InternalVector3 vector)
        {
            return vector.Values.ConvertScale();
        }

        /**
         *  Converts from unity scale to CAD Connect scale
        */
        public static float[] ConvertScale(this Vector3 scale)
        {
            return new float[3] { scale.x, scale.y, scale.z };
        }

        /// <summary>
        /// Reads the two components of an InternalVector2 into a Unity Vector2 with no sign change
        /// or scaling.
        /// </summary>
        public static Vector2 ToVector2(this InternalVector2 vector2)
        {
            return new Vector2(vector2.Values[0], vector2[1]);
        }
    }
}
