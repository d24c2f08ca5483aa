using System.ComponentModel;
using CAD2VR.DataModel.v2.Data.Rendered;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Modifications
{
    /// <summary>
    /// Edits made by the user to a tree or component. Null members mean there is no override.
    /// </summary>
    [ProtoContract]
    public class InternalUserChanges
    {


        /// <summary>
        /// To remember whether this is enabled when disabling
        /// </summary>
        [ProtoMember(1), DefaultValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// A new transformation of a scenegraph node given by the user
        /// </summary>
        [ProtoMember(2)]
        public InternalTransformation Transformation { get; set; }

        /// <summary>
        /// A new color of a scenegraph node set by the user 
        /// </summary>
        [ProtoMember(3)]
        public InternalColor CustomColor { get; set; }


        /// <summary>
        /// Enabled starts as true to match DefaultValue(true), so a true value that is not written
        /// comes back as true.
        /// </summary>
        public InternalUserChanges()
        {
            Enabled = true;
            Transformation = null;
            CustomColor = null;
        }

        public InternalUserChanges(bool isEnabled, InternalTransformation transformation, InternalColor customColor)
        {
            Enabled = isEnabled;
            Transformation = transformation;
            CustomColor = customColor;
        }
    }
}
