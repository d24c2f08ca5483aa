/*
 * Connects a Leap attachment hand to the extended-finger detector for one side. Awake pushes the
 * Inspector chirality onto the AttachmentHand. Start then maps that side to the project's own
 * Chirality type and takes the matching hand model from UserManager (index 0 for left, 1 for
 * right). It fetches that side's hand state and enables the child detector with a finger map built
 * from the model. Start needs UserManager's hand models and hand state script to be ready.
 */
using System.Collections.Generic;
using MellaRix.Selection;
using MellaRix.User;
using Leap.Unity;
using Leap.Unity.Attachments;
using UnityEngine;
using CrossChirality = MellaRix.Chirality;

[RequireComponent(typeof(AttachmentHand))]
public class LeapHandDetector : MonoBehaviour
{
    public Chirality Chirality;
    private AttachmentHand _attachmentHand;
    private HandModel _handModels;
    private CCExtendedFingerDetector _ccExtendedFingerDetector;
    private HandStateScript.HandState _handState;

    void Awake()
    {
        _attachmentHand = GetComponent<AttachmentHand>();
        // Set in Awake so that Start, and any script reading the attachment hand later, sees the
        // configured side.
        _attachmentHand.chirality = Chirality;
    }

    void Start()
    {
        var isLeft = _attachmentHand.chirality == Chirality.Left;
        var chirality = _attachmentHand.chirality == Chirality.Left ? CrossChirality.Left : CrossChirality.Right;
        _handModels = UserManager.Instance.HandModels[isLeft ? 0 : 1];
        // The true argument lets this find a detector on an inactive child as well.
        _ccExtendedFingerDetector = GetComponentInChildren<CCExtendedFingerDetector>(true);
        _handState = UserManager.Instance.HandStateScript.GetHandState(chirality);
        _ccExtendedFingerDetector.EnableFingerDetector(true, _handModels.transform, AddFingersLeapHand(), _handState);
        
    }

    /// <summary>
    /// Builds one entry per finger from the hand model's fingers array. The tags pair array slot 0
    /// with thumb, 1 with index, 2 with middle, 3 with ring and 4 with pinky. Each container
    /// receives bones 1, 2 and 3, with bone 3 passed twice, followed by the palm, 0.1 and false.
    /// Dictionary.Add throws on a repeated key, so each FingerTag can appear only once.
    /// </summary>
    private Dictionary<FingerTag, FingerContainer> AddFingersLeapHand()
    {
        Dictionary<FingerTag, FingerContainer> dictionary = new Dictionary<FingerTag, FingerContainer>();
        var palm = _handModels.palm;
        dictionary.Add(FingerTag.index, new FingerContainer
        (FingerTag.index,
            _handModels.fingers[1].bones[1].transform,
            _handModels.fingers[1].bones[2].transform,
            _handModels.fingers[1].bones[3].transform,
            _handModels.fingers[1].bones[3].transform,
            palm,
            0.1f,
            false));

        dictionary.Add(FingerTag.middle, new FingerContainer
        (FingerTag.middle,
            _handModels.fingers[2].bones[1].transform,
            _handModels.fingers[2].bones[2].transform,
            _handModels.fingers[2].bones[3].transform,
            _handModels.fingers[2].bones[3].transform,
            palm,
            0.1f,
            false));

        dictionary.Add(FingerTag.pinky, new FingerContainer
        (FingerTag.pinky,
            _handModels.fingers[4].bones[1].transform,
            _handModels.fingers[4].bones[2].transform,
            _handModels.fingers[4].bones[3].transform,
            _handModels.fingers[4].bones[3].transform,
            palm,
            0.1f,
            false));

        dictionary.Add(FingerTag.ring, new FingerContainer
        (FingerTag.ring,
            _handModels.fingers[3].bones[1].transform,
            _handModels.fingers[3].bones[2].transform,
            _handModels.fingers[3].bones[3].transform,
            _handModels.fingers[3].bones[3].transform,
            palm,
            0.1f,
            false));

        dictionary.Add(FingerTag.thumb, new FingerContainer
        (FingerTag.thumb,
             _handModels.fingers[0].bones[1].transform,
            _handModels.fingers[0].bones[2].transform,
            _handModels.fingers[0].bones[3].transform,
            _handModels.fingers[0].bones[3].transform,
            palm,
            0.1f,
            false));
        return dictionary;
    }

}
