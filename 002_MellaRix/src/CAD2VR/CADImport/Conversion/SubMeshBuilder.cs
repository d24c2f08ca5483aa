/*
 * Merges several VirtualMesh parts into one VirtualMesh created in the constructor. Each part's
 * vertices are appended and its triangle indices rewritten to point past the vertices already
 * added. Normals, UVs and solidity are kept only while every part added so far has them. GetMesh
 * returns the combined mesh itself, so later AddMesh calls keep changing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;

namespace CAD2VR.CADImport.Conversion
{
	class SubMeshBuilder
	{
		#region private variables
		VirtualTexture _texture;
		bool _isSolid;

		bool _hasNormals;
		bool _hasUVs;
		bool _hasTexture;
		VirtualMesh _vMesh;
        int[] _color;
		#endregion

        /// <summary>
        /// Color can be an array of 3 or 4 integers representing RGB or RGBA values.
        /// </summary>
        public int[] Color
        {
            get => this._color;
            set
            {
                // Null, RGB or RGBA arrays are accepted; any other length throws ArgumentException
                // and leaves the previous value in place.
                if (value == null || value.Length == 3 || value.Length == 4)
                    this._color = value;
                else
                    throw new ArgumentException("Color must be an integer array of size 3 or 4.");
			}
        }

		public SubMeshBuilder(int[] color)
		{
			_vMesh = new VirtualMesh(color, true, UInt16.MaxValue);
			_color = new int[3];
			_isSolid = true;
			_hasNormals = true;
			_hasUVs = true;
			_hasTexture = true;
		}

		public void AddMesh(VirtualMesh mesh)
		{
			// offset starts at the current vertex count. If the combined mesh holds 10 vertices,
			// this part's vertex 0 becomes 10 and its triangle 0,1,2 becomes 10,11,12.
			var offset = _vMesh.VertexCount;
			var indexes = new Dictionary<int, int>(mesh.Vertices.Length);

			_hasTexture = mesh.Texture == null ? false : true;
			// Once any part lacks normals or UVs, these flags stay false, so no normal or UV is
			// passed for the vertices of any later part.
			_hasNormals = _hasNormals && mesh.HasNormals;
			_hasUVs = _hasUVs && mesh.HasUVs;

            if (_hasTexture)
				_vMesh.SetTexture(mesh.Texture);

			//Vertices
			float[][] vertices = mesh.Vertices;
			float[][] normals = mesh.Normals;
			float[][] uvs = mesh.UVs;
            int vCount = vertices.Length;
            for (int i = 0; i < vCount; i++)
            {
				float[] vertex = vertices[i];
				float[] normal = null;
                float[] uv = null;

				if (_hasNormals)
					normal = normals[i];

				if (_hasUVs)
					uv = uvs[i];

				_vMesh.AddVertex(vertex, normal, uv);
				indexes.Add(i, offset);
                offset++;
            }

            //Triangles
            int[] triangles = mesh.Tris;
            int tCount = triangles.Length;
            for (int i = 0; i < tCount; i += 3)
            {
				var triangle = new int[3];
                for (int j = 0; j < 3; j++)
                    triangle[j] = indexes[triangles[i + j]];

				_vMesh.AddTriangle(triangle);
            }

			// Solidity is ANDed across parts and copied onto the mesh after every add.
			_isSolid = _isSolid && mesh.IsSolid;
			_vMesh.IsSolid = _isSolid;
		}

		public VirtualMesh GetMesh()
		{
			return _vMesh;
		}
	}
}
