/*
 * Groups the geometry, material and texture entries of one mesh in three lists, each created empty
 * so callers can add to them directly.
 */
using CAD2VR.FBXImport;
using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.FBXImport
{
    public class MeshComponent
    {
        public List<GeometryProperties> Geometry;
        public List<FBXMaterial> Material;
        public List<TextureProperties> Texture;

        public MeshComponent()
        {
            this.Geometry = new List<GeometryProperties>();
            this.Material = new List<FBXMaterial>();
            this.Texture = new List<TextureProperties>();
        }
    }
}
