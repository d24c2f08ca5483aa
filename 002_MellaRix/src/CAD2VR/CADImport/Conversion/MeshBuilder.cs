/*
 * Merges VirtualMeshes of equal colour into shared SubMeshBuilders and returns one combined mesh
 * per builder.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion
{
    internal class MeshBuilder
    {
        private List<SubMeshBuilder> _builder;
        private Dictionary<string, SubMeshBuilder> _colorMap;

        public MeshBuilder()
        {
            _builder = new List<SubMeshBuilder>(16);
            _colorMap = new Dictionary<string, SubMeshBuilder>(16);
        }

        /// <summary>
        /// Untextured meshes with the same colour code, such as "255000000255", go to one builder.
        /// A textured mesh always gets its own builder and is never put into the map, so no later
        /// mesh can merge into it.
        /// </summary>
        public void AddMesh(VirtualMesh mesh)
        {
            SubMeshBuilder foundSubMesh;
            string color_code = "";

            for (int i = 0; i < mesh.Color.Length; i++)
            {
                color_code += mesh.Color[i].ToString("D3");
            }

            if (mesh.Texture != null || !_colorMap.ContainsKey(color_code))
            {
                foundSubMesh = new SubMeshBuilder(mesh.Color);
                _builder.Add(foundSubMesh);

                if (mesh.Texture == null)
                {
                    _colorMap.Add(color_code, foundSubMesh);
                }
            }
            else
            {
                foundSubMesh = _colorMap[color_code];
            }

            foundSubMesh.AddMesh(mesh);
        }

        /// <summary>
        /// Meshes come back in the order their builders were created.
        /// </summary>
        public VirtualMesh[] GetMeshes()
        {
            VirtualMesh[] vMeshes = new VirtualMesh[_builder.Count];
            for (int i = 0; i < _builder.Count; i++)
            {
                vMeshes[i] = _builder[i].GetMesh();
            }
            return vMeshes;
        }
    }
}
