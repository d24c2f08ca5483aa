// Stand-in for the Leap Motion C# API data types (namespace Leap; a device SDK, not rebuilt):
// Vector, LeapQuaternion, LeapTransform, Bone, Finger, Hand and Frame as plain data. No device
// fills them: a frame has hands only where the code itself adds or decodes them.
using System.Collections.Generic;
using UnityEngine;

namespace Leap
{
    /// <summary>A Leap vector (x, y, z).</summary>
    public struct Vector
    {
        public float x;
        public float y;
        public float z;

        public Vector(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>A Leap quaternion (x, y, z, w).</summary>
    public struct LeapQuaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public LeapQuaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    /// <summary>A basis: translation and rotation.</summary>
    public struct LeapTransform
    {
        public Vector translation;
        public LeapQuaternion rotation;

        /// <summary>The basis rotation as a Unity quaternion.</summary>
        public Quaternion CalculateRotation()
        {
            return new Quaternion(rotation.x, rotation.y, rotation.z, rotation.w);
        }
    }

    /// <summary>One bone of a finger: the segment from PrevJoint to NextJoint.</summary>
    public class Bone
    {
        public Vector PrevJoint;
        public Vector NextJoint;
        public Vector Center;
        public Vector Direction;
        public float Length;
    }

    /// <summary>One finger with its four bones (metacarpal to distal).</summary>
    public class Finger
    {
        /// <summary>Finger kinds.</summary>
        public enum FingerType
        {
            TYPE_THUMB = 0,
            TYPE_INDEX = 1,
            TYPE_MIDDLE = 2,
            TYPE_RING = 3,
            TYPE_PINKY = 4,
            TYPE_UNKNOWN = -1,
        }

        public FingerType Type;
        public Vector TipPosition;
        public Vector Direction;
        public Bone[] bones = { new Bone(), new Bone(), new Bone(), new Bone() };

        /// <summary>Copies every value of another finger.</summary>
        public void CopyFrom(Finger other)
        {
            Type = other.Type;
            TipPosition = other.TipPosition;
            Direction = other.Direction;
            for (int i = 0; i < bones.Length; i++)
            {
                Bone o = other.bones[i];
                bones[i] = new Bone
                {
                    PrevJoint = o.PrevJoint, NextJoint = o.NextJoint, Center = o.Center,
                    Direction = o.Direction, Length = o.Length,
                };
            }
        }
    }

    /// <summary>A tracked hand: palm, basis and five fingers (thumb first).</summary>
    public class Hand
    {
        public float Confidence;
        public float PinchDistance;
        public bool IsLeft;
        public float TimeVisible;
        public Vector PalmPosition;
        public Vector PalmNormal;
        public Vector Direction;
        public LeapQuaternion Rotation = new LeapQuaternion(0, 0, 0, 1);
        public List<Finger> Fingers = new List<Finger>();

        public Hand()
        {
            for (int i = 0; i < 5; i++)
            {
                Fingers.Add(new Finger { Type = (Finger.FingerType)i });
            }
        }

        public bool IsRight => !IsLeft;

        /// <summary>Position and rotation of the palm.</summary>
        public LeapTransform Basis => new LeapTransform { translation = PalmPosition, rotation = Rotation };

        public Finger GetThumb() => Fingers[0];

        public Finger GetIndex() => Fingers[1];

        /// <summary>Copies every value of another hand.</summary>
        public Hand CopyFrom(Hand other)
        {
            Confidence = other.Confidence;
            PinchDistance = other.PinchDistance;
            IsLeft = other.IsLeft;
            TimeVisible = other.TimeVisible;
            PalmPosition = other.PalmPosition;
            PalmNormal = other.PalmNormal;
            Direction = other.Direction;
            Rotation = other.Rotation;
            for (int i = 0; i < Fingers.Count && i < other.Fingers.Count; i++)
            {
                Fingers[i].CopyFrom(other.Fingers[i]);
            }
            return this;
        }
    }

    /// <summary>One tracking frame: the hands seen at a time.</summary>
    public class Frame
    {
        public long Id;
        public long Timestamp;
        public float CurrentFramesPerSecond;
        public List<Hand> Hands = new List<Hand>();

        /// <summary>Copies the values and hands of another frame.</summary>
        public Frame CopyFrom(Frame other)
        {
            Id = other.Id;
            Timestamp = other.Timestamp;
            CurrentFramesPerSecond = other.CurrentFramesPerSecond;
            ResizeHandList(other.Hands.Count);
            for (int i = 0; i < Hands.Count; i++)
            {
                Hands[i].CopyFrom(other.Hands[i]);
            }
            return this;
        }

        /// <summary>Grows or shrinks the hand list to count hands.</summary>
        public void ResizeHandList(int count)
        {
            if (Hands == null)
            {
                Hands = new List<Hand>();
            }
            while (Hands.Count > count)
            {
                Hands.RemoveAt(Hands.Count - 1);
            }
            while (Hands.Count < count)
            {
                Hands.Add(new Hand());
            }
        }

        /// <summary>The first hand of the given side, or null.</summary>
        public Hand GetHand(Leap.Unity.Chirality chirality)
        {
            return FindHand(chirality == Leap.Unity.Chirality.Left);
        }

        /// <summary>
        /// The first hand of the side named by any Left/Right enum value (the app passes its own
        /// MellaRix.Chirality here), or null.
        /// </summary>
        public Hand GetHand<TChirality>(TChirality chirality) where TChirality : struct, System.Enum
        {
            return FindHand(chirality.ToString() == "Left");
        }

        private Hand FindHand(bool isLeft)
        {
            if (Hands == null)
            {
                return null;
            }
            foreach (Hand hand in Hands)
            {
                if (hand.IsLeft == isLeft)
                {
                    return hand;
                }
            }
            return null;
        }
    }
}
