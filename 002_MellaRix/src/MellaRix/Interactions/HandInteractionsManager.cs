/*
 * Builds and serves a lookup of the local user's interaction contact bones by hand, finger and
 * bone type, each paired with a matching hand-model transform, and finds bones on the admin user's
 * networked hand. Awake gathers the bone transforms of both hand models into finger containers and
 * starts a coroutine that waits until both interaction controllers have created their contact
 * bones. The coroutine then splits each controller's contact bones into fingers and bones, stores
 * them per hand and raises OnFinishHandInteractions, which sets IsFinished. GetContactHand,
 * GetContactFinger and GetContactBone read that structure and return null at the first missing
 * level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MellaRix.Networking;
using MellaRix.Selection;
using MellaRix.User;
using Leap.Unity;
using Leap.Unity.Interaction;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Interactions
{
    /// <summary>
    /// One entry of the lookup: a bone type with its physics contact bone and hand-model transform.
    /// Several entries can share a ContactBone, as the Distal, Tip and Grip entries of a finger do.
    /// </summary>
    [Serializable]
    public class InteractionContactBone
    {
        public BoneType Type;
        public ContactBone ContactBone;
        public Transform BoneTransform;
    }

    [Serializable]
    public class InteractionContactFingers
    {
        public FingersType Type;

        /// <summary>
        /// Linear search returning the first bone of the given type, or null when the list is empty
        /// or holds no such type.
        /// </summary>
        public InteractionContactBone GetBone(BoneType type)
        {
            if (Bones.Count > 0)
            {
                foreach (InteractionContactBone interactionContactBone in Bones)
                {
                    if (interactionContactBone.Type == type)
                    {
                        return interactionContactBone;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Filled by GetInteractionBone: a finger with three contact bones gets Proximal, Middle,
        /// Distal, Tip and Grip entries, and the palm group gets one Palm entry.
        /// </summary>
        public List<InteractionContactBone> Bones = new List<InteractionContactBone>();
    }

    [Serializable]
    public class InteractionContactHand
    {
        /// <summary>
        /// Compared against the chirality passed to the lookup methods; the coroutine creates one
        /// Left and one Right entry.
        /// </summary>
        public Chirality Chirality;

        /// <summary>
        /// Source of the contact bones that GetInteractionFingers groups into fingers.
        /// </summary>
        public InteractionController InteractionController;

        /// <summary>
        /// Returns the first finger of the given type or null; before the coroutine finishes
        /// Fingers is empty, so every query returns null.
        /// </summary>
        public InteractionContactFingers GetFinger(FingersType type)
        {
            if (Fingers.Count > 0)
            {
                foreach (InteractionContactFingers interactionContactFingers in Fingers)
                {
                    if (interactionContactFingers.Type == type)
                    {
                        return interactionContactFingers;
                    }
                }
            }

            return null;
        }

        public List<InteractionContactFingers> Fingers = new List<InteractionContactFingers>();
    }

    public class HandInteractionsManager : Singleton<HandInteractionsManager>
    {
        /// <summary>
        /// Starts with an empty handler, so it is non-null unless reassigned; Awake adds the
        /// handler that sets the finished flag.
        /// </summary>
        public Action OnFinishHandInteractions = delegate { };

        [SerializeField]
        private List<InteractionContactHand> _contactHand = new List<InteractionContactHand>();

        /// <summary>
        /// Per-hand finger containers built in Awake, with HandModels index 0 taken as the left
        /// hand and 1 as the right.
        /// </summary>
        private Dictionary<FingerTag, FingerContainer> _handModelsLeftFingers;
        private Dictionary<FingerTag, FingerContainer> _handModelsRightFingers;

        private bool _isFinished;

        /// <summary>
        /// For Interact system prefab 
        /// Check after bone crate for interaction
        /// </summary>
        public bool IsFinished
        {
            // True once the coroutine has built the lookup and raised OnFinishHandInteractions; no
            // code here sets it back to false.
            get => _isFinished;
            protected set { }
        }

        private void Awake()
        {
            base.Awake();

            // Added before StartCoroutine because a coroutine runs synchronously up to its first
            // yield; if both controllers already have contact bones, the event is raised inside
            // that call.
            OnFinishHandInteractions += () =>
            {
                _isFinished = true;
            };

            // Requires UserManager.Instance and both of its hand models to exist when Awake runs.
            _handModelsLeftFingers = AddFingersLeapHand(UserManager.Instance.HandModels[0]);
            _handModelsRightFingers = AddFingersLeapHand(UserManager.Instance.HandModels[1]);

            // The coroutine's opening steps, including its use of HandReference.Instance, run
            // within this call.
            StartCoroutine(GetContactBone());
        }

        /// <summary>
        /// Returns the first entry with the requested chirality, or null when the list is missing,
        /// empty or has no match.
        /// </summary>
        public InteractionContactHand GetContactHand(Chirality handType)
        {
            if (_contactHand == null)
            {
                return null;
            }

            if (_contactHand.Count == 0)
            {
                return null;
            }

            foreach (InteractionContactHand interactionContactHand in _contactHand)
            {
                if (interactionContactHand.Chirality == handType)
                {
                    return interactionContactHand;
                }
            }

            return null;
        }

        public InteractionContactFingers GetContactFinger(Chirality handType, FingersType fingersType)
        {
            InteractionContactHand hand = GetContactHand(handType);
            if (hand == null)
            {
                return null;
            }

            return hand.GetFinger(fingersType);
        }

        /// <summary>
        /// Chains the lookups: (Left, Index, Tip) reaches the left hand, then its Index finger,
        /// then that finger's first Tip bone, returning null at any missing step.
        /// </summary>
        public InteractionContactBone GetContactBone(Chirality handType, FingersType fingersType, BoneType boneType)
        {
            InteractionContactFingers finger = GetContactFinger(handType, fingersType);
            if (finger == null)
            {
                return null;
            }

            return finger.GetBone(boneType);
        }

        /// <summary>
        /// Builds one container per finger from a single hand model, passing bones 1, 2 and 3, bone
        /// 3 a second time and the palm. Fingers are picked by casting FingersType to int, so its
        /// values must line up with the order of the model's fingers array.
        /// </summary>
        public Dictionary<FingerTag, FingerContainer> AddFingersLeapHand(HandModel handModels)
        {
            Dictionary<FingerTag, FingerContainer> fingersObject = new Dictionary<FingerTag, FingerContainer>();

            Transform palm = handModels.palm;

            fingersObject.Add(FingerTag.index,
                new FingerContainer(FingerTag.index, handModels.fingers[(int)FingersType.Index].bones[1].transform,
                    handModels.fingers[(int)FingersType.Index].bones[2].transform,
                    handModels.fingers[(int)FingersType.Index].bones[3].transform,
                    handModels.fingers[(int)FingersType.Index].bones[3].transform, palm));

            fingersObject.Add(FingerTag.middle,
                new FingerContainer(FingerTag.middle, handModels.fingers[(int)FingersType.Middle].bones[1].transform,
                    handModels.fingers[(int)FingersType.Middle].bones[2].transform,
                    handModels.fingers[(int)FingersType.Middle].bones[3].transform,
                    handModels.fingers[(int)FingersType.Middle].bones[3].transform, palm));

            fingersObject.Add(FingerTag.pinky,
                new FingerContainer(FingerTag.pinky, handModels.fingers[(int)FingersType.Pinky].bones[1].transform,
                    handModels.fingers[(int)FingersType.Pinky].bones[2].transform,
                    handModels.fingers[(int)FingersType.Pinky].bones[3].transform,
                    handModels.fingers[(int)FingersType.Pinky].bones[3].transform, palm));

            fingersObject.Add(FingerTag.ring,
                new FingerContainer(FingerTag.ring, handModels.fingers[(int)FingersType.Ring].bones[1].transform,
                    handModels.fingers[(int)FingersType.Ring].bones[2].transform,
                    handModels.fingers[(int)FingersType.Ring].bones[3].transform,
                    handModels.fingers[(int)FingersType.Ring].bones[3].transform, palm));

            fingersObject.Add(FingerTag.thumb,
                new FingerContainer(FingerTag.thumb, handModels.fingers[(int)FingersType.Thumb].bones[1].transform,
                    handModels.fingers[(int)FingersType.Thumb].bones[2].transform,
                    handModels.fingers[(int)FingersType.Thumb].bones[3].transform,
                    handModels.fingers[(int)FingersType.Thumb].bones[3].transform, palm));

            return fingersObject;
        }

        /// <summary>
        /// Coroutine that fills _contactHand once both interaction controllers expose contact
        /// bones. It polls one frame at a time, so if a controller never creates them, the
        /// coroutine never finishes and the event is never raised.
        /// </summary>
        private IEnumerator GetContactBone()
        {
            InteractionController leftInteractionController = HandReference.Instance.LeftInteractionController;
            InteractionController rightInteractionController = HandReference.Instance.RightInteractionController;

            // Until the loop below runs, both new entries have empty finger lists, so lookups find
            // nothing.
            _contactHand = new List<InteractionContactHand>()
            {
                new InteractionContactHand()
                {
                    Chirality = Chirality.Left,
                    InteractionController = leftInteractionController
                },
                new InteractionContactHand()
                {
                    Chirality = Chirality.Right,
                    InteractionController = rightInteractionController
                },
            };

            // Waits for the left controller first, then the right, yielding one frame per failed
            // check.
            while (leftInteractionController.contactBones == null)
            {
                yield return null;
            }

            while (rightInteractionController.contactBones == null)
            {
                yield return null;
            }

            // Each entry is paired with the finger containers from Awake that match its chirality.
            foreach (InteractionContactHand contactHand in _contactHand)
            {
                contactHand.Fingers = new List<InteractionContactFingers>();

                Dictionary<FingerTag, FingerContainer> dictionaryFingerObject;
                if (contactHand.Chirality == Chirality.Left)
                {
                    dictionaryFingerObject = _handModelsLeftFingers;
                }
                else
                {
                    dictionaryFingerObject = _handModelsRightFingers;
                }

                contactHand.Fingers = GetInteractionFingers(contactHand.InteractionController, dictionaryFingerObject);

            }

            // Signals completion; the handler added in Awake sets IsFinished.
            OnFinishHandInteractions?.Invoke();
        }

        /// <summary>
        /// Splits the controller's contact bones by index into groups of three, in thumb, index,
        /// middle, ring, pinky order, and puts every bone from index 15 on into Palm. With 16
        /// bones, index 7 becomes Middle's second bone and index 15 the palm.
        /// </summary>
        private List<InteractionContactFingers> GetInteractionFingers(InteractionController interactionController, Dictionary<FingerTag, FingerContainer> fingersObject)
        {
            // A count other than 16 is only logged; processing continues with whatever bones
            // exist.
            if (interactionController.contactBones.Length != 16)
            {
                CCLogger.LogError("GetInteractionFingers = " + interactionController.contactBones.Length);
            }

            Dictionary<FingersType, List<ContactBone>> contactFinger = new Dictionary<FingersType, List<ContactBone>>
            {
                { FingersType.Thumb, new List<ContactBone>() },
                { FingersType.Index, new List<ContactBone>() },
                { FingersType.Middle, new List<ContactBone>() },
                { FingersType.Ring, new List<ContactBone>() },
                { FingersType.Pinky, new List<ContactBone>() },
                { FingersType.Palm, new List<ContactBone>() }
            };
            for (int i = 0; i < interactionController.contactBones.Length; i++)
            {
                ContactBone item = interactionController.contactBones[i];

                // Indices 0 to 2 go to Thumb; each later branch takes the next three indices.
                if (i < 3)
                {
                    contactFinger[FingersType.Thumb].Add(item);
                }
                else if (i < 6)
                {
                    contactFinger[FingersType.Index].Add(item);
                }
                else if (i < 9)
                {
                    contactFinger[FingersType.Middle].Add(item);
                }
                else if (i < 12)
                {
                    contactFinger[FingersType.Ring].Add(item);
                }
                else if (i < 15)
                {
                    contactFinger[FingersType.Pinky].Add(item);
                }
                else
                {
                    contactFinger[FingersType.Palm].Add(item);
                }
            }

            return GetInteractionContactFingers(contactFinger, fingersObject);
        }

        /// <summary>
        /// Turns each group of contact bones into one InteractionContactFingers, pairing fingers
        /// with their containers from Awake.
        /// </summary>
        private List<InteractionContactFingers> GetInteractionContactFingers(Dictionary<FingersType, List<ContactBone>> contactFinger, Dictionary<FingerTag, FingerContainer> fingersObject)
        {

            List<InteractionContactFingers> finger = new List<InteractionContactFingers>();

            // Throws if the Palm group is empty, which happens when the controller has fewer than
            // 16 contact bones.
            ContactBone palmContactBone = contactFinger[FingersType.Palm][0];
            // Declared outside the loop so its value carries over: the Palm group assigns none and
            // receives the grip transform of whichever finger was enumerated before it.
            Transform gripTransform = null;

            foreach (var itemFinger in contactFinger)
            {
                FingerContainer fingerContainer = null;
                switch (itemFinger.Key)
                {
                    case FingersType.Thumb:
                        fingerContainer = fingersObject[FingerTag.thumb];
                        gripTransform = fingersObject[FingerTag.thumb].GripTransform;
                        break;
                    case FingersType.Index:
                        fingerContainer = fingersObject[FingerTag.index];
                        gripTransform = fingersObject[FingerTag.index].GripTransform;
                        break;
                    case FingersType.Middle:
                       fingerContainer = fingersObject[FingerTag.middle];
                        gripTransform = fingersObject[FingerTag.middle].GripTransform;
                        break;
                    case FingersType.Ring:
                        fingerContainer = fingersObject[FingerTag.ring];
                        gripTransform = fingersObject[FingerTag.ring].GripTransform;
                        break;
                    case FingersType.Pinky:
                        fingerContainer = fingersObject[FingerTag.pinky];
                        gripTransform = fingersObject[FingerTag.pinky].GripTransform;
                        break;
                    // Palm leaves fingerContainer null; GetInteractionBone returns before it would
                    // use the container for Palm.
                    case FingersType.None:
                        break;
                    case FingersType.Palm:
                        break;
                }


                // Every group, Palm included, becomes one finger entry, so a full set yields six.
                finger.Add(new InteractionContactFingers()
                {
                    Type = itemFinger.Key,
                    Bones = GetInteractionBone(itemFinger, fingerContainer, palmContactBone, gripTransform)

                });
            }

            return finger;
        }

        /// <summary>
        /// Maps a group's contact bones, in order, to bone types and to transforms from the finger
        /// container.
        /// </summary>
        private List<InteractionContactBone> GetInteractionBone(KeyValuePair<FingersType, List<ContactBone>> finger, FingerContainer fingerObject, ContactBone palmContactBone, Transform gripTransform)
        {
            List<ContactBone> fingersContact = finger.Value;
            List<InteractionContactBone> interactionContactBones = new List<InteractionContactBone>();

            // The palm group yields a single Palm entry using the first palm contact bone and the
            // carried-over grip transform.
            if (finger.Key == FingersType.Palm)
            {
                interactionContactBones.Add(new InteractionContactBone()
                {
                    Type = BoneType.Palm,
                    ContactBone = palmContactBone,
                    BoneTransform = gripTransform
                });

                return interactionContactBones;
            }

            // Position 0 gives Proximal and position 1 gives Middle. Position 2 gives Distal and
            // Tip on the same contact bone plus a Grip entry on the palm contact bone. A group
            // with fewer than three bones gets no Tip or Grip entry.
            for (int i = 0; i < fingersContact.Count; i++)
            {
                if (i == 0)
                {
                    interactionContactBones.Add(new InteractionContactBone()
                    {
                        Type = BoneType.Proximal,
                        ContactBone = fingersContact[i],
                        BoneTransform = fingerObject.Bone1
                    });
                    continue;
                }

                if (i == 1)
                {
                    interactionContactBones.Add(new InteractionContactBone()
                    {
                        Type = BoneType.Middle,
                        ContactBone = fingersContact[i],
                        BoneTransform = fingerObject.Bone2
                    });
                    continue;
                }

                if (i == 2)
                {
                    interactionContactBones.Add(new InteractionContactBone()
                    {
                        Type = BoneType.Distal,
                        ContactBone = fingersContact[i],
                        BoneTransform = fingerObject.Bone3
                    });

                    interactionContactBones.Add(new InteractionContactBone()
                    {
                        Type = BoneType.Tip,
                        ContactBone = fingersContact[i],
                        BoneTransform = fingerObject.TipTransform
                    });

                    interactionContactBones.Add(new InteractionContactBone()
                    {
                        Type = BoneType.Grip,
                        ContactBone = palmContactBone,
                        BoneTransform = fingerObject.GripTransform
                    });
                    // Ends the loop after the third bone, so any further bones in the group are
                    // ignored.
                    break;
                }
            }

            return interactionContactBones;
        }

        /// <summary>
        /// For other network users
        /// </summary>
        /// <returns>Skeletal hand from other users</returns> 
        public Transform GetAdminHand(Chirality handType, FingersType fingersType = FingersType.Index, BoneType boneType = BoneType.Tip)
        {
            // Searches the admin user's hand models for a SkeletalHand with the requested
            // handedness, then walks to the requested finger and bone; any missing step returns
            // null.
            IUser networkUserHost = NetworkUserManager.Instance.GetAdminNetworkUser();
            SkeletalHand adminSkeletalHand = null;
            if (networkUserHost == null)
            {
                return null;
            }

            if (networkUserHost.HandModelManager == null)
            {

                return null;
            }

            // Only direct children of the hand model manager are checked, and when several
            // children match, the last one wins.
            foreach (Transform hand in networkUserHost.HandModelManager.transform)
            {
                if (hand != null)
                {
                    if (hand.TryGetComponent(out SkeletalHand skeletalHand))
                    {
                        if (handType == Chirality.Left)
                        {
                            if (skeletalHand.Handedness == Leap.Unity.Chirality.Left)
                            {
                                adminSkeletalHand = skeletalHand;
                            }
                        }

                        if (handType == Chirality.Right)
                        {
                            if (skeletalHand.Handedness == Leap.Unity.Chirality.Right)
                            {
                                adminSkeletalHand = skeletalHand;
                            }
                        }
                    }
                }
            }

            if (adminSkeletalHand == null)
            {
                return null;
            }

            // Compares by name because the hand's handedness and handType are different enum
            // types.
            if (adminSkeletalHand.Handedness.ToString() != handType.ToString())
            {
                return null;
            }

            SkeletalFinger finger = GetFinger(adminSkeletalHand, fingersType);
            if (finger == null)
            {
                return null;
            }

            return GetBone(finger, boneType);
        }

        /// <summary>
        /// Requires exactly four bone transforms with entries 1 to 3 present. Distal and Tip both
        /// return bone 3, while Palm, None and any other type return null.
        /// </summary>
        private Transform GetBone(SkeletalFinger finger, BoneType boneType)
        {

            if (finger.bones.Length != 4)
            {
                Debug.LogError("(finger.bones.Length!=4)");
                return null;
            }

            if (finger.bones[1] == null || finger.bones[2] == null || finger.bones[3] == null)
            {
                Debug.LogError("(finger.bones[1] == null || finger.bones[2] == null || finger.bones[3] == null )");
                return null;
            }

            switch (boneType)
            {
                case BoneType.Proximal:
                    return finger.bones[1];
                case BoneType.Middle:
                    return finger.bones[2];
                case BoneType.Distal:
                    return finger.bones[3];
                case BoneType.Tip:
                    return finger.bones[3];


                case BoneType.None:
                case BoneType.Palm:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the first finger whose type matches, cast to SkeletalFinger. A null entry met
        /// before a match ends the search with null, and a match that is not a SkeletalFinger also
        /// gives null through the as-cast.
        /// </summary>
        private SkeletalFinger GetFinger(SkeletalHand skeletalHand, FingersType type)
        {
            Leap.Finger.FingerType fingerType = GetFingerType(type);

            for (int i = 0; i < skeletalHand.fingers.Length; i++)
            {
                if (skeletalHand.fingers[i] == null)
                {
                    return null;
                }

                if (skeletalHand.fingers[i].fingerType == fingerType)
                {
                    return skeletalHand.fingers[i] as SkeletalFinger;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps this project's finger enum to Leap's finger types; Palm, None and any other value
        /// map to the cast value -1.
        /// </summary>
        private Leap.Finger.FingerType GetFingerType(FingersType type)
        {
            switch (type)
            {
                case FingersType.Thumb:
                    return Leap.Finger.FingerType.TYPE_THUMB;
                case FingersType.Index:
                    return Leap.Finger.FingerType.TYPE_INDEX;
                case FingersType.Middle:
                    return Leap.Finger.FingerType.TYPE_MIDDLE;
                case FingersType.Ring:
                    return Leap.Finger.FingerType.TYPE_RING;
                case FingersType.Pinky:
                    return Leap.Finger.FingerType.TYPE_PINKY;
                default:
                    return (Leap.Finger.FingerType)(-1);
            }
        }
    }
}
