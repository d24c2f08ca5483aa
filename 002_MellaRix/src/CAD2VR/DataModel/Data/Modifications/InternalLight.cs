/*
 * Serializable light for protobuf-net: a Unity light type, colour, intensity, spot angle, radius
 * and placement, linked to an assembly by AssemblyID.
 */
using CAD2VR.DataModel.Data.Rendered;
using ProtoBuf;
using System;
using UnityEngine;

namespace CAD2VR.DataModel.Data.Modifications
{
    [ProtoContract]
    public class InternalLight
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public LightType Type { get; set; }

        [ProtoMember(3)]
        public InternalColor Color { get; set; }

        [ProtoMember(4)]
        public float Intensity { get; set; }

        [ProtoMember(5)]
        public float SpotAngle { get; set; }

        [ProtoMember(6)]
        public float Radius { get; set; }

        [ProtoMember(7)]
        public InternalTransformation Transformation { get; set; }

        /// <summary>
        /// transformation comes before the three floats here, unlike the member numbering. Callers
        /// must pass intensity, spotAngle and radius last, in that order.
        /// </summary>
        public InternalLight(int assemblyID, LightType type, InternalColor color, InternalTransformation transformation, float intensity, float spotAngle, float radius)
        {
            AssemblyID = assemblyID;
            Type = type;
            Color = color;
            Intensity = intensity;
            SpotAngle = spotAngle;
            Radius = radius;
            Transformation = transformation;
        }

        /// <summary>
        /// Defaults describe a spot light with intensity 0.1, spot angle 0.1 and radius 1.
        /// AssemblyID stays 0.
        /// </summary>
        public InternalLight()
        {
            Type = LightType.Spot;
            Color = new InternalColor();
            Intensity = 0.1f;
            SpotAngle = 0.1f;
            Radius = 1;
            Transformation = new InternalTransformation();
        }
    }
}
