using System;
using ProtoBuf;

namespace CAD2VR.DataModel.v1.Data.Modifications
{
    /// <summary>
    /// Holds a color which can be used to overwrite a mesh color in the application.
    /// By default, annotations carry -1 for each color component.
    /// If the length of the array is 3, a default value 255 is added to the array
    /// representing an RGB color with an alpha value of 255.
    /// </summary>
    [ProtoContract]
    public class InternalColorAnnotation
    {
        [ProtoMember(1, OverwriteList = true)]
        public int[] color { get; set; }

        public InternalColorAnnotation()
        {
            // Each of the four components is -1 by default.
            color = new int[] { -1, -1, -1, -1 };
        }

        public InternalColorAnnotation(int[] color)
        {
            // A three-component colour gets an opaque alpha, e.g. {10,20,30} becomes
            // {10,20,30,255}.
            if (color.Length == 3)
            {
                this.color = new int[] { color[0], color[1], color[2], 255 };
            }
            else if (color.Length == 4)
            {
                // A four-component array is kept by reference, so later changes to the caller's
                // array show here.
                this.color = color;
            }
            else
                throw new ArgumentException("Parameter color must contain either 3 or 4 integers");
        }

    }
}
