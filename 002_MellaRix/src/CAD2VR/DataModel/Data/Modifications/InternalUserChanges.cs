/*
 * Serializable per-item user overrides for protobuf-net: an enabled flag, an optional
 * transformation, an optional custom colour and a graspable flag.
 */
using CAD2VR.DataModel.Data.Rendered;
using ProtoBuf;
using System.ComponentModel;

namespace CAD2VR.DataModel.Data.Modifications
{
    [ProtoContract]
    public class InternalUserChanges
    {
        /// <summary>
        /// The DefaultValue attributes match what the parameterless constructor sets. A flag
        /// omitted on writing therefore reads back with the same value.
        /// </summary>
        [ProtoMember(1)]
        [DefaultValue(true)]
        public bool Enabled { get; set; }

        [ProtoMember(2)]
        public InternalTransformation Transformation { get; set; }

        [ProtoMember(3)]
        public InternalColor CustomColor { get; set; }

        [ProtoMember(4)]
        [DefaultValue(false)]
        public bool Graspable { get; set; }

        public InternalUserChanges()
        {
            Enabled = true;
            Transformation = null;
            CustomColor = null;
            Graspable = false;
        }
        public InternalUserChanges(bool isEnabled, InternalTransformation transformation, InternalColor customColor, bool graspable = false)
        {

            Enabled = isEnabled;
            Transformation = transformation;
            CustomColor = customColor;
            Graspable = graspable;
        }
    }
}
