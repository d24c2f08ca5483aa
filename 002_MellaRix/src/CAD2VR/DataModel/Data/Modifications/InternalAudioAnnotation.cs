/*
 * Serializable audio note for protobuf-net, pairing a timestamp with an array of float samples.
 */
using ProtoBuf;
using System;

namespace CAD2VR.DataModel.Data.Modifications
{
    [ProtoContract]
    public class InternalAudioAnnotation
    {
        [ProtoMember(1)]
        public DateTime Timestamp { get; set; }

        [ProtoMember(2)]
        public float[] Samples { get; set; }

        /// <summary>
        /// Timestamp takes the local time at construction, and Samples starts empty.
        /// </summary>
        public InternalAudioAnnotation()
        {
            Timestamp = DateTime.Now;
            Samples = new float[0];
        }

        public InternalAudioAnnotation(DateTime timestamp, float[] samples)
        {
            Timestamp = timestamp;
            Samples = samples;
        }
    }
}
