/*
 * Makes a child FollowBehaviour track a fingertip bone of the local user's hand model for an
 * attachment hand. Awake reads the AttachmentHand on the same object and its chirality. Start
 * picks the matching hand model from UserManager and points the follower at that finger's bone 3
 * with a small offset, and Update applies the same target once more on its first frame. The query
 * methods report whether this pointer comes from a hand and whether that hand model is currently
 * active.
 */
using Leap.Unity;
using Leap.Unity.Attachments;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using MellaRix.User;
using MellaRix.Utilities;

namespace MellaRix.Interaction
{
    public class TipPointBehavior : MonoBehaviour
    {
        public Chirality Chirality { get; protected set; }
        public AttachmentHand AttachmentHand { get; private set; }

        private FollowBehaviour _followBehaviour;
        private bool _isAttachmentSet = false;
        private HandModel[] _handModels;
        private HandModel _handModel;

        private void Awake()
        {
            AttachmentHand = GetComponent<AttachmentHand>();
            if (AttachmentHand != null)
            {
                // Converts Leap's chirality into the Chirality type of this property; without an
                // AttachmentHand the property keeps its default.
                Chirality = AttachmentHand.chirality == Leap.Unity.Chirality.Left ? Chirality.Left : Chirality.Right;
            }
        }

        private void Start()
        {
            // If no FollowBehaviour exists on this object or its children, the next line throws.
            _followBehaviour = GetComponentInChildren<MellaRix.Utilities.FollowBehaviour>();
            _followBehaviour.Target = null;

            _handModels = UserManager.Instance.HandModels;

            // Without an AttachmentHand no hand model is chosen and the follower keeps the null
            // target set above.
            if (AttachmentHand != null)
            {
                //0 -> left, 1 -> right
                _handModel = _handModels[AttachmentHand.chirality == Leap.Unity.Chirality.Left ? 0 : 1];

                //Set Target to JointDistal(3) tip finger
                _followBehaviour.SetTarget(_handModel.fingers[1].bones[3].transform);

                //Fix translation to tip fingers
                _followBehaviour.TranslationOffset = new Vector3(0, 0, 0.005f);
            }
        }

        private void Update()
        {
            // After one pass with an AttachmentHand the flag stops further work, so the target is
            // reapplied at most once.
            if (_isAttachmentSet) return;

            if (AttachmentHand != null)
            {
                _isAttachmentSet = true;

                //Set Target to JointDistal(3) tip finger
                _followBehaviour.SetTarget(_handModel.fingers[1].bones[3].transform);

                //Fix translation to tip fingers
                _followBehaviour.TranslationOffset = new Vector3(0, 0, 0.005f);
            }

        }

        /// <summary>
        /// True only with an AttachmentHand and a hand model that is active in the hierarchy and
        /// enabled.
        /// </summary>
        public bool IsActivePointer()
        {
            return AttachmentHand != null && _handModel.isActiveAndEnabled;

        }

        public bool IsHandPointer()
        {
            return AttachmentHand != null;
        }


    }

}
