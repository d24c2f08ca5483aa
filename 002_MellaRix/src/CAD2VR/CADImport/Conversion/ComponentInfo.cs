/*
 * Plain value type carrying one converted component's data from ComponentConverter to the scene
 * factory calls; ToString writes one labelled line per field for debugging.
 */
using System.Text;
using CAD2VR.CADImport.Util;

namespace CAD2VR.CADImport.Conversion
{
    public struct ComponentInfo
    {
        /// <summary>
        /// Neither tree converter forwards this ID to the scene factory.
        /// </summary>
        public uint DtkID;
        public string Name;
        public TransformConverter Transform;
        /// <summary>
        /// An array reference, so copies of this struct share the same color array.
        /// </summary>
        public int[] Color;
        public int Type;
        public bool Visibility;

        public ComponentInfo(uint dtkID, string name, TransformConverter transform, int[] color, int type,
            bool visibility)
        {
            DtkID = dtkID;
            Name = name;
            Transform = transform;
            Color = color;
            Type = type;
            Visibility = visibility;
        }

        public override string ToString()
        {
            // Uses AppendLine, so the result ends in a newline.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("DtkID: ").AppendLine(DtkID.ToString());
            stringBuilder.Append("Name: ").AppendLine(Name);
            stringBuilder.Append("Transform: ").AppendLine(Transform.ToString());
            stringBuilder.Append("Color: ").AppendLine(Color.ToString());
            stringBuilder.Append("Type: ").AppendLine(Type.ToString());
            stringBuilder.Append("Visibility: ").AppendLine(Visibility.ToString());

            return stringBuilder.ToString();
        }
    }
}
