using UnityEngine;

namespace MellaRix.User
{
    /// <summary>
    /// The five fingers of a hand model, as keys of the finger maps.
    /// </summary>
    public enum FingerTag
    {
        thumb,
        index,
        middle,
        ring,
        pinky
    }

    /// <summary>
    /// The transforms of one finger of a hand model: its three bones (proximal, intermediate,
    /// distal), the tip, and the grip point (the palm) that contacts of the finger are held
    /// against.
    /// </summary>
    public class FingerContainer
    {
        public FingerTag Tag { get; }
        public Transform Bone1 { get; }
        public Transform Bone2 { get; }
        public Transform Bone3 { get; }
        public Transform TipTransform { get; }
        public Transform GripTransform { get; }

        /// <summary>Radius in metres around the tip within which the finger counts as touching.</summary>
        public float TipRadius { get; }

        /// <summary>Whether the finger was extended when the container was made.</summary>
        public bool IsExtended { get; }

        public FingerContainer(FingerTag tag, Transform bone1, Transform bone2, Transform bone3, Transform tip,
            Transform grip, float tipRadius = 0.01f, bool isExtended = false)
        {
            Tag = tag;
            Bone1 = bone1;
            Bone2 = bone2;
            Bone3 = bone3;
            TipTransform = tip;
            GripTransform = grip;
            TipRadius = tipRadius;
            IsExtended = isExtended;
        }
    }
}
