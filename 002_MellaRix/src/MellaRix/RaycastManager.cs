/*
 * Shows or hides a left and a right raycast object from two inputs: whether the tracked data
 * provider currently reports a hand on that side, and whether any caller has registered as an
 * enabler for that side. Update runs each frame, hiding a side's ray while its hand is missing and
 * showing it again once the hand is back and that side has at least one enabler. AllowRaycasts and
 * AvoidRaycasts add or remove one caller on both sides at once. A null caller is replaced by the
 * manager itself, so a matching allow and avoid must pass the same object.
 */
using System.Collections.Generic;
using MellaRix.Configuration;
using UnityEngine;

namespace MellaRix
{
    public class RaycastManager : Singleton<RaycastManager>
    {
        [Header("Raycast Containers")]
        [SerializeField] private GameObject _leftRaycast;
        [SerializeField] private GameObject _RightRaycast;


        private void Update()
        {
            // The assignment inside the condition stores whether the hand is missing; AllowRaycast
            // reads that flag so that registering an enabler never shows a ray with no hand.
            if (_noHandNoRayLeft = VRInput.CurrentTrackedDataProvider.GetHand(Chirality.Left) == null)
                 {
                    if (_leftRaycast.gameObject.activeSelf)
                    {
                        _leftRaycast.gameObject.SetActive(false);
                    }
                    
                }
            else
            {
                // A returning hand only brings the ray back if some caller still wants it.
                if (!_leftRaycast.gameObject.activeSelf && _leftEnablers.Count > 0)
                {
                    _leftRaycast.gameObject.SetActive(true);
                }
            }


            if(_noHandNoRayRight = VRInput.CurrentTrackedDataProvider.GetHand(Chirality.Right) == null)
            {
                    if (_RightRaycast.gameObject.activeSelf)
                    {
                        _RightRaycast.gameObject.SetActive(false);
                        
                    }
                   
                }
            else
            {
                if (!_RightRaycast.gameObject.activeSelf && _rightEnablers.Count > 0)
                {
                    _RightRaycast.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Both flags start true, so enablers added before the first Update are recorded without
        /// activating anything, and Update activates the rays once it finds the hands.
        /// </summary>
        private bool _noHandNoRayLeft = true;
        private bool _noHandNoRayRight = true;
        #region Raycast Enabling
        /// <summary>
        /// A side's ray may be visible only while its list is non-empty; each enabler appears at
        /// most once.
        /// </summary>
        private List<Object> _leftEnablers = new List<Object>();
        private List<Object> _rightEnablers = new List<Object>();
        public void AllowRaycasts(Object enabler = null)
        {
            if (enabler == null)
            {
                enabler = this;
            }
            AllowRaycast(enabler, true);
            AllowRaycast(enabler, false);
        }

        public void AvoidRaycasts(Object enabler = null)
        {
            if (enabler == null)
            {
                enabler = this;
            }
            AvoidRaycast(enabler, true);
            AvoidRaycast(enabler, false);
        }
        
        private void AllowRaycast(Object enabler, bool left)
        {
            if (left)
            {
                // Because duplicates are skipped, one avoid call undoes any number of allows: if A
                // allows twice, the list holds A once, and a single AvoidRaycasts(A) empties it
                // and hides the ray.
                if (_leftEnablers.Contains(enabler))
                    return;
                _leftEnablers.Add(enabler);
                if (_noHandNoRayLeft) return;
                if (!_leftRaycast.activeSelf)
                {
                    _leftRaycast.SetActive(true);
                }
            }
            else
            {
                if (_rightEnablers.Contains(enabler))
                    return;
                _rightEnablers.Add(enabler);
                if (_noHandNoRayRight) return;
                if (!_RightRaycast.activeSelf)
                {
                    _RightRaycast.SetActive(true);
                }
            }
        }

        private void AvoidRaycast(Object enabler, bool left)
        {
            if (left)
            {
                // Removing an enabler that is not in the list changes nothing, but if the list is
                // already empty the ray is still hidden.
                _leftEnablers.Remove(enabler);
                if (_leftEnablers.Count == 0)
                {
                    _leftRaycast.SetActive(false);
                }
            }
            else
            {
                _rightEnablers.Remove(enabler);
                if (_rightEnablers.Count == 0)
                {
                    _RightRaycast.SetActive(false);
                }
            }
        }
        #endregion
    }
}
