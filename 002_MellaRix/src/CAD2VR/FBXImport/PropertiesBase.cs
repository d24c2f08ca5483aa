/*
 * Defines plain data records sharing a name and numeric ID: a model with local and geometric
 * translation, rotation and scaling plus a pre-rotation, a node attribute, a texture that
 * classifies itself from its name, and an unsupported node keeping a basic transform. Constructors
 * fill identity defaults of zero translation and rotation and unit scaling.
 */
using UnityEngine;

namespace CAD2VR.FBXImport
{
    public class PropertiesBase
    {
        public string Name;
        public long ID;
    }

    public class ModelProperties : PropertiesBase
    {
        public string Type;
        public double[] Translation { get; set; }
        public double[] Rotation { get; set; }
        public double[] Scaling { get; set; }

        public double[] GeometricTranslation { get; set; }
        public double[] GeometricRotation { get; set; }
        public double[] GeometricScaling { get; set; }

        public bool HasGeometricTransform { get; set; }

        public double[] PreRotation { get; set; }
        /// <summary>
        /// True when any pre-rotation component is non-zero; the test is exact, so even 1e-9 counts
        /// as a pre-rotation.
        /// </summary>
        public bool HasPreRotation()
        {
            return !IsEqual(this.PreRotation, new double[3] { 0, 0, 0 });
        }

        public ModelProperties(string name, long iD, string type)
        {
            this.Name = name;
            this.ID = iD;
            this.Type = type;

            this.HasGeometricTransform = false;

            this.Translation = new double[3];
            this.Rotation = new double[3];
            this.Scaling = new double[3] { 1, 1, 1 };

            this.GeometricTranslation = new double[3];
            this.GeometricRotation = new double[3];
            this.GeometricScaling = new double[3] { 1, 1, 1 };

            this.PreRotation = new double[3];
        }



        /// <summary>
        /// Compares element by element with exact equality; both arrays must have the same length,
        /// otherwise it throws instead of returning false.
        /// </summary>
        private bool IsEqual(double[] a, double[] b)
        {
            if (a.Length != b.Length)
                throw new System.NullReferenceException();
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Prints only the local transform and leaves out the geometric values and pre-rotation;
        /// defaults give t=(0/0/0/),r=(0/0/0/),s=(1/1/1/).
        /// </summary>
        public override string ToString()
        {
            string translation = this.ArreyToString(Translation);
            string rotation = this.ArreyToString(Rotation);
            string scaling = this.ArreyToString(Scaling);
            return "ModelProperties " + ID.ToString() + ";" + Name + ";" + Type + ";t=" + translation + ",r=" + rotation + ",s=" + scaling;
        }

        /// <summary>
        /// Puts a slash after every value, so default scaling gives "(1/1/1/)" and an empty array
        /// gives "()".
        /// </summary>
        private string ArreyToString(double[] arrey)
        {
            string outstring = "(";
            foreach (var value in arrey)
            {
                outstring = outstring + value + "/";
            }
            return outstring + ")";
        }

        /// <summary>
        /// Narrows each double to float; a null array yields Vector3.zero, otherwise at least three
        /// elements are needed.
        /// </summary>
        public Vector3 GetPreRotationVector3()
        {
            if(this.PreRotation != null)
                return new Vector3((float)this.PreRotation[0], (float)this.PreRotation[1], (float)this.PreRotation[2]);
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Unlike the other records, this one does not derive from PropertiesBase and declares its own
    /// Name and ID.
    /// </summary>
    public class NodeAttributeProperties
    {
        public string Name;
        public long ID;
        public string Type;

        public NodeAttributeProperties(string name, long iD, string type)
        {
            this.Name = name;
            this.ID = iD;
            this.Type = type;
        }

        public override string ToString()
        {
            return "NodeAttributeProperties " + ID.ToString() + ";" + Name + ";" + Type;
        }
    }

    public class TextureProperties : PropertiesBase
    {
        public string Type;
        public TextureType TextureType { get; set; }
        public string Media { get; set; }
        public string FileName { get; set; }
        public string RelativeFilename { get; set; }
        public bool UseMaterial { get; set; }
        private string _textureName = "";
        public string TextureName
        {
            get
            {
                return _textureName;
            }
            set
            {
                // Case-sensitive substring tests in this order, first match wins: a name
                // containing both "DiffuseColor" and "NormalMap" becomes DiffuseColor,
                // "SpecularColor" is tested before "SpecularFactor", and "normalMap" matches
                // neither normal-map spelling and falls to None.
                if (value.Contains("DiffuseColor") || value.Contains("base_color"))
                    this.TextureType = TextureType.DiffuseColor;
                else if(value.Contains("NormalMap") || value.Contains("normalmap"))
                    this.TextureType = TextureType.NormalMap;
                else if (value.Contains("Displacement"))
                    this.TextureType = TextureType.Displacement;
                else if (value.Contains("SpecularColor"))
                    this.TextureType = TextureType.SpecularColor;
                else if (value.Contains("SpecularFactor"))
                    this.TextureType = TextureType.SpecularFactor;
                else
                    this.TextureType = TextureType.None;
                // The name is stored after its type is chosen, so TextureType follows the last
                // name assigned here unless TextureType is set directly afterwards.
                _textureName = value;
            }
        }
        

        /// <summary>
        /// Only the identity fields are set; Media and the file names stay null, and TextureName
        /// stays empty without its classification having run.
        /// </summary>
        public TextureProperties(string name, long iD, string type)
        {
            this.Name = name;
            this.ID = iD;
            this.Type = type;
        }


        public override string ToString()
        {
            return "TextureProperties " + ID.ToString() + ";" + Name + ";" + Type
                + ";" + Media + ";" + RelativeFilename + ";" + UseMaterial;
        }
    }

    public class UnsupportedProperties : PropertiesBase
    {
        public string Type;
        public double[] Translation { get; set; }
        public double[] Rotation { get; set; }
        public double[] Scaling { get; set; }
        public double[] PreRotation { get; set; }

        public UnsupportedProperties(string name, long iD, string type)
        {
            this.Name = name;
            this.ID = iD;
            this.Type = type;

            this.Translation = new double[3];
            this.Rotation = new double[3];
            this.Scaling = new double[3] { 1, 1, 1 };

            this.PreRotation = new double[3];
        }

        public override string ToString()
        {
            string translation = this.ArreyToString(Translation);
            string rotation = this.ArreyToString(Rotation);
            string scaling = this.ArreyToString(Scaling);
            return "ModelProperties " + ID.ToString() + ";" + Name + ";" + Type + ";t=" + translation + ",r=" + rotation + ",s=" + scaling;
        }

        private string ArreyToString(double[] arrey)
        {
            string outstring = "(";
            foreach (var value in arrey)
            {
                outstring = outstring + value + "/";
            }
            return outstring + ")";
        }
    }
}
