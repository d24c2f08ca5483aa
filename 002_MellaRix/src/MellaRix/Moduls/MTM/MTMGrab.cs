/*
 * Listens for the grab tool manager's grab and release events and forwards each one to a virtual
 * method. The base methods do nothing, so subclasses supply the behaviour.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools.Grab;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    public class MTMGrab : MTMTrackingData
    {
        /// <summary>
        /// Subscription happens here, so events raised before Start runs are not received.
        /// </summary>
        private void Start()
        {
            GrabToolManager.Instance.OnGrabComponent += OnGrab;
            GrabToolManager.Instance.OnReleaseComponent += OnRelease;
        }

        private void OnRelease(ComponentScript script)
        {
            Release(script);
        }

        private void OnGrab(ComponentScript script, bool isLeft)
        {
            Grab(script, isLeft);
        }

        protected virtual void Release(ComponentScript script)
        {
        }

        protected virtual void Grab(ComponentScript script, bool isLeft)
        {
        }
    }
}
