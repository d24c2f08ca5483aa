// Stand-in for Leap.Unity.Encoding.VectorHand (Leap Motion Unity modules; not rebuilt): a hand as
// palm pose plus 25 palm-local joint positions (5 per finger, thumb first), with a working byte
// encoding (floats, little-endian) and interpolation.
using System;
using UnityEngine;

namespace Leap.Unity.Encoding
{
    /// <summary>Compact hand: palm pose and 25 joint positions local to the palm.</summary>
    public class VectorHand
    {
        public const int NUM_JOINT_POSITIONS = 25;

        public bool isLeft;
        public Vector3 palmPos;
        public Quaternion palmRot = Quaternion.identity;
        public Vector3[] jointPositions = new Vector3[NUM_JOINT_POSITIONS];

        /// <summary>Bytes of one encoded hand: side flag, palm pose, joints.</summary>
        public int numBytesRequired => 1 + (3 + 4 + NUM_JOINT_POSITIONS * 3) * 4;

        /// <summary>A world position in the palm's local space.</summary>
        public static Vector3 ToLocal(Vector3 worldPos, Vector3 palmPos, Quaternion palmRot)
        {
            return Quaternion.Inverse(palmRot) * (worldPos - palmPos);
        }

        /// <summary>A palm-local position in world space.</summary>
        public static Vector3 ToWorld(Vector3 localPos, Vector3 palmPos, Quaternion palmRot)
        {
            return palmRot * localPos + palmPos;
        }

        /// <summary>Reads side, palm pose and joint positions of a hand.</summary>
        public void Encode(Hand hand)
        {
            isLeft = hand.IsLeft;
            palmPos = hand.PalmPosition.ToVector3();
            palmRot = hand.Rotation.ToQuaternion();
            for (int f = 0; f < 5; f++)
            {
                Finger finger = hand.Fingers[f];
                for (int b = 0; b < 4; b++)
                {
                    jointPositions[f * 5 + b] = ToLocal(finger.bones[b].PrevJoint.ToVector3(), palmPos, palmRot);
                }
                jointPositions[f * 5 + 4] = ToLocal(finger.bones[3].NextJoint.ToVector3(), palmPos, palmRot);
            }
        }

        /// <summary>Writes side, palm pose, bones and tips into a hand.</summary>
        public void Decode(Hand hand)
        {
            hand.IsLeft = isLeft;
            hand.PalmPosition = palmPos.ToVector();
            hand.Rotation = palmRot.ToLeapQuaternion();
            hand.PalmNormal = (palmRot * Vector3.down).ToVector();
            hand.Direction = (palmRot * Vector3.forward).ToVector();
            for (int f = 0; f < 5; f++)
            {
                Finger finger = hand.Fingers[f];
                finger.Type = (Finger.FingerType)f;
                for (int b = 0; b < 4; b++)
                {
                    Vector3 prev = ToWorld(jointPositions[f * 5 + b], palmPos, palmRot);
                    Vector3 next = ToWorld(jointPositions[f * 5 + b + 1], palmPos, palmRot);
                    Bone bone = finger.bones[b];
                    bone.PrevJoint = prev.ToVector();
                    bone.NextJoint = next.ToVector();
                    bone.Center = ((prev + next) * 0.5f).ToVector();
                    bone.Length = (next - prev).magnitude;
                    bone.Direction = (next - prev).normalized.ToVector();
                }
                Vector3 tip = ToWorld(jointPositions[f * 5 + 4], palmPos, palmRot);
                finger.TipPosition = tip.ToVector();
                finger.Direction = finger.bones[3].Direction;
            }
            Vector3 thumbTip = hand.Fingers[0].TipPosition.ToVector3();
            Vector3 indexTip = hand.Fingers[1].TipPosition.ToVector3();
            hand.PinchDistance = (thumbTip - indexTip).magnitude * 1000f;
        }

        /// <summary>Sets this hand to the interpolation of a and b at t (0..1).</summary>
        public void FillLerped(VectorHand a, VectorHand b, float t)
        {
            isLeft = b.isLeft;
            palmPos = Vector3.Lerp(a.palmPos, b.palmPos, t);
            palmRot = Quaternion.Slerp(a.palmRot, b.palmRot, t);
            for (int i = 0; i < NUM_JOINT_POSITIONS; i++)
            {
                jointPositions[i] = Vector3.Lerp(a.jointPositions[i], b.jointPositions[i], t);
            }
        }

        /// <summary>Writes numBytesRequired bytes at offset and advances it.</summary>
        public void FillBytes(byte[] bytes, ref int offset)
        {
            bytes[offset++] = (byte)(isLeft ? 1 : 0);
            WriteFloat(bytes, ref offset, palmPos.x);
            WriteFloat(bytes, ref offset, palmPos.y);
            WriteFloat(bytes, ref offset, palmPos.z);
            WriteFloat(bytes, ref offset, palmRot.x);
            WriteFloat(bytes, ref offset, palmRot.y);
            WriteFloat(bytes, ref offset, palmRot.z);
            WriteFloat(bytes, ref offset, palmRot.w);
            foreach (Vector3 j in jointPositions)
            {
                WriteFloat(bytes, ref offset, j.x);
                WriteFloat(bytes, ref offset, j.y);
                WriteFloat(bytes, ref offset, j.z);
            }
        }

        /// <summary>Reads numBytesRequired bytes at offset and advances it.</summary>
        public void ReadBytes(byte[] bytes, ref int offset)
        {
            isLeft = bytes[offset++] != 0;
            palmPos = new Vector3(ReadFloat(bytes, ref offset), ReadFloat(bytes, ref offset), ReadFloat(bytes, ref offset));
            palmRot = new Quaternion(ReadFloat(bytes, ref offset), ReadFloat(bytes, ref offset),
                ReadFloat(bytes, ref offset), ReadFloat(bytes, ref offset));
            for (int i = 0; i < NUM_JOINT_POSITIONS; i++)
            {
                jointPositions[i] = new Vector3(ReadFloat(bytes, ref offset), ReadFloat(bytes, ref offset), ReadFloat(bytes, ref offset));
            }
        }

        private static void WriteFloat(byte[] bytes, ref int offset, float value)
        {
            BitConverter.TryWriteBytes(new Span<byte>(bytes, offset, 4), value);
            offset += 4;
        }

        private static float ReadFloat(byte[] bytes, ref int offset)
        {
            float value = BitConverter.ToSingle(bytes, offset);
            offset += 4;
            return value;
        }
    }
}
