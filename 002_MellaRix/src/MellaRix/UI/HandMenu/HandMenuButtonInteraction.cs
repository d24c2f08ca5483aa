/*
 * Detects hover for a hand-menu button in two ways and reports each through its own event. Contact
 * hover is pushed in from outside through OnHoverBone and lapses 0.2 s after the last call.
 * Distance hover is recomputed every FixedUpdate as the distance from the chosen hand's index
 * distal bone to the button center passed to Initialize. The fingertip is looked up lazily from
 * HandInteractionsManager, and all checks wait 0.8 s after the component is enabled.
 */
using MellaRix.Interactions;
using System;
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
    public class HandMenuButtonInteraction : MonoBehaviour
    {
        public Action<bool> OnHover = x => { };
        public Action<bool> OnDistanceHover = x => { };

        public Chirality Chirality = Chirality.Right;
        public Transform _fingersTip;
        public Transform _buttonCenter;

        public float HoverDistance = 0.06f;
       
        public float Distance;

        private bool _isDistanceHover = false;
        public bool _isHover = false;
        public bool IsHover { get { return _isHover; } private set {} }

        private float _hoverTime;
        private float _curentTime;

        private Transform GetFingersTip()
        {
            if (_fingersTip == null)
            {
                // Looks up the distal index bone of the hand selected by Chirality.
                InteractionContactBone bone = HandInteractionsManager.Instance.GetContactBone(Chirality, FingersType.Index, BoneType.Distal);
                if (bone != null)
                {
                    _fingersTip = bone.BoneTransform;
                    if (_fingersTip.gameObject.TryGetComponent(out HandMenuHoverBone _) == false) 
                    {
                        // TryGetComponent keeps the marker from being added twice when several
                        // buttons share one bone.
                        _fingersTip.gameObject.AddComponent<HandMenuHoverBone>();
                    }
                }
            }
            else
            {
                return _fingersTip;
            }
            // The call that first caches the bone still returns null, so FixedUpdate skips that
            // step. Later calls return the cached transform.
            return null;
        }
        public void Initialize(Transform buttonCenter)
        {
            _buttonCenter = buttonCenter;
        }
        public void OnHoverBone()
        {

            _isHover = true;
            OnHover.Invoke(_isHover);
                
            // Each call extends the window. For example, a call at t=10.0 keeps hover until the
            // first FixedUpdate after t=10.2 unless another call arrives first.
            _hoverTime = Time.realtimeSinceStartup + 0.2f;
        }

        private void OnEnable()
        {
            // Grace period after enabling, during which neither hover expiry nor distance is
            // evaluated.
            _curentTime = Time.realtimeSinceStartup + 0.8f;
        }

        private void FixedUpdate()
        {
            if (GetFingersTip() == null || _buttonCenter == null) return;

            if (_curentTime > Time.realtimeSinceStartup) return;
            if(_isHover == true && _hoverTime < Time.realtimeSinceStartup)
            {
                _isHover = false;
                OnHover.Invoke(_isHover);
            }

            Distance = Vector3.Distance(_fingersTip.position, _buttonCenter.position);

            // Example: with a 0.05 distance against the default 0.06, hover is true. The event
            // fires only when this value changes.
            bool isDistance = Distance < HoverDistance;
            if (_isDistanceHover != isDistance)
            {
                _isDistanceHover = isDistance;
                OnDistanceHover.Invoke(isDistance);
            }
        }  
    }
}
