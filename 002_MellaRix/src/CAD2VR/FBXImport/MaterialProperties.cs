/*
 * Stores a material's colour and lighting values, with colours as float arrays and factors as
 * single floats. Diffuse is a second name for DiffuseColor, and Transparent turns the transparency
 * factor into a 0–255 integer.
 */
using UnityEngine;

namespace CAD2VR.FBXImport
{
    public class MaterialProperties : PropertiesBase
    {
        public string Type;
        public float[] DiffuseColor { get; set; }
        public float[] Emissive { get; set; }
        /// <summary>
        /// Reads and writes the same array as DiffuseColor, so changing either changes both.
        /// </summary>
        public float[] Diffuse { get { return DiffuseColor; } set { DiffuseColor = value; } }
        public float Opacity { get; set; }
        public float[] Ambient { get; set; }
        public float[] AmbientColor { get; set; }
        public float AmbientFactor { get; set; }
        public float BumpFactor { get; set; }
        public float[] SpecularColor { get; set; }
        public float SpecularFactor { get; set; }
        public float Shininess { get; set; }
        public float ShininessExponent { get; set; }
        public float[] ReflectionColor { get; set; }
        public float ReflectionFactor { get; set; }
        private float transparencyFactor;
        public float TransparencyFactor { get { return this.transparencyFactor; } set { this.transparencyFactor = value; } }
        /// <summary>
        /// Inverts the factor, scales it and truncates: factor 0 gives 255, 0.25 gives 0.75*255 =
        /// 191.25, cast to 191, and 1 gives 0.
        /// </summary>
        public int Transparent { get { return (int)((1 - transparencyFactor) * 255); } }

        public MaterialProperties(string name, long iD, string type)
        {
            this.Name = name;
            this.ID = iD;
            this.Type = type;
            // Defaults to white with four components and a transparency factor of 0, so
            // Transparent starts at 255.
            this.DiffuseColor = new float[4] { 1, 1, 1, 1 };
            this.transparencyFactor = 0;
        }

        public override string ToString()
        {
            // Prints all four components when an alpha is present, otherwise only the first three.
            if (this.DiffuseColor.Length == 4)
                return "MaterialProperties " + ID.ToString() + ";" + Name + "; Color (" +
                    DiffuseColor[0] + "/" + DiffuseColor[1] + "/" + DiffuseColor[2] + "/" + DiffuseColor[3] + ") ; transparent = " + this.Transparent;
            else
                return "MaterialProperties " + ID.ToString() + ";" + Name + "; Color (" +
                     DiffuseColor[0] + "/" + DiffuseColor[1] + "/" + DiffuseColor[2] + "); transparent = " + this.Transparent;
        }
    }
}
