using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.VRInput.HandData
{
    /// <summary>The joints of a finger, from the wrist outward.</summary>
    public enum Joints
    {
        Metacarpal,
        Proximal,
        Intermediate,
        Distal,
        Tip
    }

    /// <summary>
    /// A hand rig in the scene (a controller shown as a hand, or the headset's own hand tracking):
    /// its side, its palm and the joint transforms of its five fingers, read out as Leap-style data
    /// by the tracked data providers.
    /// </summary>
    public abstract class AbstractHand : MonoBehaviour
    {
        /// <summary>The joint transforms of one finger; a joint the rig lacks may stay empty.</summary>
        [System.Serializable]
        public class Finger
        {
            public Transform Metacarpal;
            public Transform Proximal;
            public Transform Intermediate;
            public Transform Distal;
            public Transform Tip;

            /// <summary>
            /// The transform of the joint; a joint the rig lacks falls back to the nearest joint
            /// before it (the thumb has no intermediate bone).
            /// </summary>
            public Transform Joint(Joints joint)
            {
                Transform[] joints = { Metacarpal, Proximal, Intermediate, Distal, Tip };
                for (int i = (int)joint; i >= 0; i--)
                {
                    if (joints[i] != null) return joints[i];
                }
                for (int i = (int)joint + 1; i < joints.Length; i++)
                {
                    if (joints[i] != null) return joints[i];
                }
                return null;
            }
        }

        /// <summary>Farthest plausible distance of a joint from the palm, in metres.</summary>
        private const float MAX_JOINT_DISTANCE = 0.35f;

        [SerializeField]
        protected Chirality _chirality;

        [SerializeField]
        private Transform _palm;

        public Finger Thumb = new Finger();
        public Finger Index = new Finger();
        public Finger Middle = new Finger();
        public Finger Ring = new Finger();
        public Finger Pinky = new Finger();

        /// <summary>The side of the hand.</summary>
        public Chirality Chirality
        {
            get { return _chirality; }
            set { _chirality = value; }
        }

        /// <summary>The palm transform; the rig's own transform when none is set.</summary>
        public Transform Palm
        {
            get { return _palm != null ? _palm : transform; }
            set { _palm = value; }
        }

        /// <summary>
        /// The 25 world positions of the joints, finger by finger (thumb to pinky), each from the
        /// metacarpal to the tip, as Leap orders them.
        /// </summary>
        public List<Vector3> GetFingerPositions()
        {
            List<Vector3> positions = new List<Vector3>(25);
            foreach (Finger finger in new[] { Thumb, Index, Middle, Ring, Pinky })
            {
                for (Joints joint = Joints.Metacarpal; joint <= Joints.Tip; joint++)
                {
                    Transform t = finger?.Joint(joint);
                    positions.Add(t != null ? t.position : Palm.position);
                }
            }
            return positions;
        }

        /// <summary>
        /// True when the rig is active and its data can be used: every finger has joints, no
        /// position is invalid, and every joint lies within reach of the palm.
        /// </summary>
        public virtual bool CheckDataPlausability()
        {
            if (!gameObject.activeInHierarchy) return false;

            Vector3 palm = Palm.position;
            if (!IsFinite(palm)) return false;

            foreach (Finger finger in new[] { Thumb, Index, Middle, Ring, Pinky })
            {
                if (finger == null || finger.Joint(Joints.Tip) == null) return false;
            }

            foreach (Vector3 position in GetFingerPositions())
            {
                if (!IsFinite(position) || (position - palm).sqrMagnitude > MAX_JOINT_DISTANCE * MAX_JOINT_DISTANCE)
                    return false;
            }
            return true;
        }

        private static bool IsFinite(Vector3 v)
        {
            return float.IsFinite(v.x) && float.IsFinite(v.y) && float.IsFinite(v.z);
        }
    }
}
