/*
 * Integer RGBA color for protobuf, where all four channels at -1 means no color is set. The
 * default constructor and the null-argument constructor produce that state, and IsValid detects
 * it.
 */
using ProtoBuf;
using System;

namespace CAD2VR.DataModel.Data.Rendered
{
    [ProtoContract()]
    public class InternalColor
    {
        [ProtoMember(1, OverwriteList = true)]
        public Int32[] RGBA { get; set; }


        [ProtoIgnore()]
        public bool IsValid
        {
            get
            {
                // The color counts as valid as soon as one of the four channels differs from -1; a
                // null RGBA, or one shorter than four, throws inside the loop and reads as
                // invalid.
                try
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (RGBA[i] != -1)
                            return true;
                    }
                }
                catch (Exception)
                {                    
                    return false;
                }
                return false;
            }
        }

        public InternalColor()
        {
            this.RGBA = new Int32[] { -1, -1, -1, -1 };
        }

        // RGB
        public InternalColor(Int32[] color)
        {
            if(color == null)
            {
                this.RGBA = new Int32[] { -1, -1, -1, -1 };
                return;
            }
            if (color.Length == 3)
            {
                // Three values get an opaque alpha: {10,20,30} becomes {10,20,30,255}.
                this.RGBA = new Int32[] { color[0], color[1], color[2], 255 };
            }
            // RGBA
            else if (color.Length == 4)
            {
                // The caller's array is kept, not copied, so later changes to it show up in this
                // color.
                this.RGBA = color;
            }
            else
            {
                throw new System.ArgumentException("Parameter color must contain either 3 or 4 integers");
            }
        }

        public override string ToString()
        {
            return "RGBA = (" + this.RGBA[0].ToString() + "," + this.RGBA[1].ToString() + "," + this.RGBA[2].ToString() + "," + this.RGBA[3].ToString() + ");";
        }
    }

   
}
