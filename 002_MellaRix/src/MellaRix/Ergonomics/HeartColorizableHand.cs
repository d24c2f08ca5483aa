/*
 * Colours the bones and arm segments of the local user's two tracked hands whenever they rise
 * above this object's height, and restores their colours when they drop back below it.
 * InitializationColorizable must run first. It picks the hand source (the user's hand models for
 * an admin, otherwise the networked hand rig owned by the ergonomics actor) and caches each hand's
 * bone and arm transforms. After that, Update checks every cached transform each frame while the
 * zone is enabled. DeactiveHeartZoneDetector resets the colours and removes the component.
 */
using MellaRix.Networking;
using MellaRix.User;
using Leap.Unity;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class HeartColorizableHand : MonoBehaviour
    {
        /// <summary>
        /// Highlight colour used for any bone above the zone. InstanceHeartZone sets it before
        /// detection starts.
        /// </summary>
        private Color _color;
        /// <summary>
        /// Set only by SetBothHandBehaviourActive. Update skips all detection while it is false.
        /// </summary>
        private bool _heartZoneActive;

        /// <summary>
        /// Admin hand source: index 0 is read as the left hand and index 1 as the right.
        /// </summary>
        private HandModel[] _handModels;
        /// <summary>
        /// Set at the start of InitializationColorizable so Update does nothing until a hand source
        /// has been chosen.
        /// </summary>
        private bool _isInitialization;

        private Transform[] _leftArmTransform;

        private Transform[] _rightArmTransform;
        /// <summary>
        /// Non-admin hand source, filled by handedness: slot 0 holds the left SkeletalHand and slot
        /// 1 the right.
        /// </summary>
        private HandColorizable[] _handColorizable;

        /// <summary>
        /// One array per bone group. The list index i and the array index j are passed straight
        /// back to BoneSetColor and ResetBoneColor, so the colour calls must keep the same layout
        /// as GetBoneTransform.
        /// </summary>
        private List<Transform[]> _leftBoneTransform;

        private HandColorizable _leftHandColorizable;

        private HandColorizable _rightHandColorizable;
        private List<Transform[]> _rightBoneTransform;

        /// <summary>
        /// Chooses the hand source and caches each hand's transforms. The flag is raised first, so
        /// if caching finds nothing Update keeps retrying the per-hand initialisation.
        /// </summary>
        public void InitializationColorizable()
        {
            _isInitialization = true;

            // Admins take their hand models from UserManager. Everyone else searches the scene for
            // the networked Leap rig.
            if (UserPermissions.IsAdmin)
                _handModels = UserManager.Instance.HandModels;
            else
            {
                // Only the provider whose PhotonView owner matches the ergonomics system's ActorNr
                // is used. If several match, the last one found overwrites the array. If none
                // matches, _handColorizable stays null and neither hand gets initialised.
                foreach (var punLeapProvider in FindObjectsOfType<PunLeapProvider>())
                {
                    if (punLeapProvider.GetComponent<Photon.Pun.PhotonView>().OwnerActorNr == (ErgonomicsSystem.Instance as ErgonomicsSystemManager).ActorNr)
                    {
                        _handColorizable = new HandColorizable[2];
                        // The true argument includes inactive children, so hands that are hidden
                        // at this moment are still found.
                        foreach (var hand in punLeapProvider.GetComponentsInChildren<SkeletalHand>(true))
                        {
                            if (hand.Handedness == Leap.Unity.Chirality.Left)
                            {
                                _handColorizable[0] = hand.GetComponent<HandColorizable>();
                            }
                            else
                            {
                                _handColorizable[1] = hand.GetComponent<HandColorizable>();
                            }
                        }
                    }
                }
            }

            InitializationLeftHand();
            InitializationRightHand();
        }

        /// <summary>
        /// A hand counts as active once both its bone and arm transforms have been cached, not when
        /// it is visible.
        /// </summary>
        private bool IsLeftHandActive()
        {
            return _leftBoneTransform != null && _leftArmTransform != null;
        }

        private bool IsRightHandActive()
        {
            return _rightBoneTransform != null && _rightArmTransform != null;
        }

        /// <summary>
        /// Checks the admin source first and then the networked source. If both are set, the
        /// networked hand overwrites the admin one.
        /// </summary>
        private void InitializationLeftHand()
        {
            if (_handModels != null)
            {
                LeftHandTransformation(_handModels[0].gameObject.GetComponent<HandColorizable>());
            }

            if (_handColorizable != null)
            {
                LeftHandTransformation(_handColorizable[0]);
            }
        }

        private void InitializationRightHand()
        {
            if (_handModels != null)
            {
                RightHandTransformation(_handModels[1].gameObject.GetComponent<HandColorizable>());
            }

            if (_handColorizable != null)
            {
                RightHandTransformation(_handColorizable[1]);
            }
        }

        /// <summary>
        /// Stores the HandColorizable and reads its bone and arm transform collections once.
        /// Detection then works on these cached references.
        /// </summary>
        private void LeftHandTransformation(HandColorizable handColorizable)
        {
            _leftHandColorizable = handColorizable;
            _leftBoneTransform = _leftHandColorizable.GetBoneTransform;
            _leftArmTransform = _leftHandColorizable.GetArmTransform;
        }

        private void RightHandTransformation(HandColorizable handColorizable)
        {
            _rightHandColorizable = handColorizable;
            _rightBoneTransform = _rightHandColorizable.GetBoneTransform;
            _rightArmTransform = _rightHandColorizable.GetArmTransform;
        }

        /// <summary>
        /// Runs only after initialisation and while the zone is enabled. For each hand, it either
        /// runs detection on bones and arms or retries caching when that hand's transforms are
        /// still missing.
        /// </summary>
        protected void Update()
        {
            if (_heartZoneActive && _isInitialization)
            {
                if (IsLeftHandActive())
                {
                    // A hand whose object is inactive in the hierarchy is skipped, and its colours
                    // stay at their last state.
                    if (_leftHandColorizable.gameObject.activeInHierarchy)
                    {
                        HeartZoneDetector(_leftBoneTransform, _leftHandColorizable);
                        HeartZoneDetector(_leftArmTransform, _leftHandColorizable);
                    }
                }
                else
                {
                    // The left hand was not yet available, so caching is retried on every frame
                    // until it succeeds.
                    InitializationLeftHand();
                }

                if (IsRightHandActive())
                {
                    if (_rightHandColorizable.gameObject.activeInHierarchy)
                    {
                        HeartZoneDetector(_rightBoneTransform, _rightHandColorizable);
                        HeartZoneDetector(_rightArmTransform, _rightHandColorizable);
                    }
                }
                else
                {
                    InitializationRightHand();
                }
            }
        }

        /// <summary>
        /// If any of the four cached collections is missing, the component removes itself without
        /// resetting colours. Otherwise it returns every bone and arm of both hands to its reset
        /// colour first.
        /// </summary>
        public void DeactiveHeartZoneDetector()
        {
            if (_leftBoneTransform == null || _rightBoneTransform == null
                                          || _leftArmTransform == null
                                          || _rightArmTransform == null)
            {
                Destroy(this);
                return;
            }
            HeartZoneDetectorReset(_leftBoneTransform, _leftHandColorizable);
            HeartZoneDetectorReset(_rightBoneTransform, _rightHandColorizable);

            HeartZoneDetectorReset(_leftArmTransform, _leftHandColorizable);
            HeartZoneDetectorReset(_rightArmTransform, _rightHandColorizable);
            Destroy(this);
        }

        public void SetBothHandBehaviourActive(bool enable)
        {
            _heartZoneActive = enable;
        }

        public void InstanceHeartZone(Color color)
        {
            _color = color;
        }

        /// <summary>
        /// Visits every non-null bone and colours it when it is above the zone, or resets it
        /// otherwise. This recolours every bone on every frame, not only when its state changes.
        /// </summary>
        private void HeartZoneDetector(List<Transform[]> boneTransform, HandColorizable handColorizable)
        {
            for (var i = 0; i < boneTransform.Count; i++)
            {
                for (var j = 0; j < boneTransform[i].Length; j++)
                {
                    if (boneTransform[i][j] != null)
                    {
                        if (DetectBonePosition(boneTransform[i][j]))
                        {
                            handColorizable.BoneSetColor(i, j, _color);
                        }
                        else
                        {
                            handColorizable.ResetBoneColor(i, j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets every non-null bone in the groups, whatever its height.
        /// </summary>
        private void HeartZoneDetectorReset(List<Transform[]> boneTransform, HandColorizable handColorizable)
        {
            for (var i = 0; i < boneTransform.Count; i++)
            {
                for (var j = 0; j < boneTransform[i].Length; j++)
                {
                    if (boneTransform[i][j] != null)
                    {
                        handColorizable.ResetBoneColor(i, j);
                    }
                }
            }
        }

        /// <summary>
        /// Same check as the bone version, but over a flat array, so the single index i is passed
        /// to ArmSetColor and ResetArmColor.
        /// </summary>
        private void HeartZoneDetector(Transform[] armTransform, HandColorizable handColorizable)
        {
            for (var i = 0; i < armTransform.Length; i++)
            {
                if (armTransform[i] != null)
                {
                    if (DetectBonePosition(armTransform[i]))
                    {
                        handColorizable.ArmSetColor(i, _color);
                    }
                    else
                    {
                        handColorizable.ResetArmColor(i);
                    }
                }
            }
        }

        private void HeartZoneDetectorReset(Transform[] armTransform, HandColorizable handColorizable)
        {
            for (var i = 0; i < armTransform.Length; i++)
            {
                if (armTransform[i] != null)
                {
                    handColorizable.ResetArmColor(i);
                }
            }
        }

        /// <summary>
        /// Only height is compared, so horizontal distance does not matter. For example, with this
        /// object at y = 1.40, a bone at y = 1.45 is coloured and one at y = 1.40 is reset.
        /// </summary>
        private bool DetectBonePosition(Transform bone)
        {
            return bone != null && transform.position.y < bone.position.y;
        }
    }
}
