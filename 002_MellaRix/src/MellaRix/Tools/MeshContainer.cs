/*
 * Plain data holders used for mesh grouping. MeshContainer gathers CombineInstance entries
 * together with a material, the resulting mesh and a texture. TextureContainer carries raw texture
 * bytes, file type, pixels, size, scale and offset.
 */
using System.Collections.Generic;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Tools
{
    public class MeshContainer
    {

        /// <summary>
        /// The list is created up front so entries can be added without a null check.
        /// </summary>
        public MeshContainer()
        {
            CombineMesh = new List<CombineInstance>();
        }

        public Material Material;

        public List<CombineInstance> CombineMesh;
        public Mesh Mesh;

        public TextureContainer MaterialTexture;
    }

    public class TextureContainer
    {
        public byte[] Data;
        public int FileType;

        public int[][] Pixels;
        public int Width;
        public int Height;
        public float[] Scale;
        public float[] Offset;
    }
}
