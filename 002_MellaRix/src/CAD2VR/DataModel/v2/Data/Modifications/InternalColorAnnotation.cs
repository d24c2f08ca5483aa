/*
 * Stores a user's marker color as a four-int array and widens three-channel input with an alpha of
 * 255.
 */
using System;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Modifications
{
    /// <summary>
    /// Color provided by the user to mark a node in the scenegraph
    /// </summary>
    [ProtoContract]
    public class InternalColorAnnotation
    {


        [ProtoMember(1, OverwriteList = true)]
        public int[] color { get; set; }


        /// <summary>
        /// The default holds -1 in all four channels, alpha included.
        /// </summary>
        public InternalColorAnnotation()
        {
            color = new int[] { -1, -1, -1, -1 };
        }

        /// <summary>
        /// For example, {10, 20, 30} becomes {10, 20, 30, 255}. A four-element array is kept by
        /// reference, so later writes to the caller's array show up here. Any other length throws,
        /// and a null array fails on Length.
        /// </summary>
        public InternalColorAnnotation(int[] color)
        {
            if (color.Length == 3)
            {
                this.color = new int[] { color[0], color[1], color[2], 255 };
            } 
            else if (color.Length == 4)
            {
                this.color = color;
            } 
            else
            {
                throw new ArgumentException("Parameter color must contain either 3 or 4 integers");
            }
        }
    }
}
