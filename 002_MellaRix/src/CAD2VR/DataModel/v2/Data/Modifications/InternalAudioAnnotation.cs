using System;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Modifications
{
    /// <summary>
    /// An audio annotation provided by the user as marking for a part or component
    /// </summary>
    [ProtoContract]
    public class InternalAudioAnnotation
    {


        /// <summary>
        /// Timestamp of the recording
        /// </summary>
        [ProtoMember(1)]
        public DateTime timestamp { get; set; }

        /// <summary>
        /// Audio recording
        /// </summary>
        [ProtoMember(2)]
        public float[] samples { get; set; }


        /// <summary>
        /// The default timestamp is local time at construction.
        /// </summary>
        public InternalAudioAnnotation()
        {
            timestamp = DateTime.Now;
            samples = new float[] { };
        }

        /// <summary>
        /// Keeps the samples array passed in, without copying it.
        /// </summary>
        public InternalAudioAnnotation(DateTime timestamp, float[] samples)
        {
            this.timestamp = timestamp;
            this.samples = samples;
        }
    }
}
