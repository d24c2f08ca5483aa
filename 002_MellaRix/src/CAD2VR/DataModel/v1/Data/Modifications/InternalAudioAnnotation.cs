/*
 * A recorded audio note made of a timestamp and raw float samples, serialized by protobuf-net. The
 * default constructor uses the current local time and no samples, and a field present in stored
 * data replaces these values.
 */
using System;
using ProtoBuf;

namespace CAD2VR.DataModel.v1.Data.Modifications
{
    [ProtoContract]
    public class InternalAudioAnnotation
    {
        [ProtoMember(1)]
        public DateTime timestamp { get; set; }

        [ProtoMember(2)]
        public float[] samples { get; set; }

        public InternalAudioAnnotation()
        {
            timestamp = DateTime.Now;
            samples = new float[0];
        }

        public InternalAudioAnnotation(DateTime timestamp, float[] samples)
        {
            this.timestamp = timestamp;
            this.samples = samples;
        }
    }
}
