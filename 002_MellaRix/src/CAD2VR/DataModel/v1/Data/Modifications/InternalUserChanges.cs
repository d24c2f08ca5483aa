/*
 * Per-element user edits, serialized by protobuf-net under field numbers 1-4: an enabled switch,
 * an optional replacement transformation, an optional custom color and a list of audio
 * annotations.
 */
using CAD2VR.DataModel.v1.Data.Modifications;
using ProtoBuf;
using System.Collections.Generic;

namespace CAD2VR.DataModel.v1.Data.Modifications
{
    [ProtoContract]
    public class InternalUserChanges
    {
        /// <summary>
        /// With DefaultValue(true), protobuf-net writes this field only when it is false. Setting
        /// enabled to true in the constructor is what makes an absent field read back as true.
        /// </summary>
        [ProtoMember(1)]
        [System.ComponentModel.DefaultValue(true)]
        public bool enabled { get; set; }

        [ProtoMember(2)]
        public InternalTransformation transformation { get; set; }

        [ProtoMember(3)]
        public InternalColorAnnotation customColor { get; set; }

        [ProtoMember(4)]
        public List<InternalAudioAnnotation> annotations { get; set; }

        public InternalUserChanges()
        {
            enabled = true;
            transformation = null;
            customColor = null;
            annotations = new List<InternalAudioAnnotation>();
        }

        /// <summary>
        /// The arguments are stored without null checks, so this constructor can leave annotations
        /// null, unlike the default constructor's empty list.
        /// </summary>
        public InternalUserChanges(bool isEnabled, InternalTransformation transformation,
            InternalColorAnnotation customColor, List<InternalAudioAnnotation> annotations)
        {
            enabled = isEnabled;
            this.transformation = transformation;
            this.customColor = customColor;
            this.annotations = annotations;
        }
    }
}
