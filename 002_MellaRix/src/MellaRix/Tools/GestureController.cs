/*
 * Turns hand-gesture callbacks into teleport pointer events and tracks whether the pointer is
 * shown. ActivatePoint and DeactivatePoint fire their events only when the state changes.
 * ActivateExtended teleports only while the pointer is shown, and then hides it. The pointer is
 * also hidden when the hand model of the ExtendedFingerDetector on the same GameObject raises
 * OnFinish.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Tools
{
    public class GestureController : MonoBehaviour
    {
        public UnityEvent ActivateTeleportPointerEvent;
        public UnityEvent DeactivateTeleportPointerEvent;
        public UnityEvent TeleportEvent;

        private bool _teleportPointerActive;

        public bool TeleportPointerActive
        {
            get => _teleportPointerActive;
        }
        
        // Start is called before the first frame update
        void Start()
        {
            // Calls DeactivateTeleportPointer directly, so DeactivateTeleportPointerEvent fires on
            // OnFinish even when the pointer was already hidden.
            gameObject.GetComponent<Leap.Unity.ExtendedFingerDetector>().HandModel.OnFinish += () => { DeactivateTeleportPointer(); };
        }

        private void OnEnable()
        {
            // Re-enabling resets the state to hidden without firing any event.
            _teleportPointerActive = false;
        }

        private void ActivateTeleportPointer()
        {
            _teleportPointerActive = true;
            ActivateTeleportPointerEvent.Invoke();
        }
        
        private void DeactivateTeleportPointer()
        {
            _teleportPointerActive = false;
            DeactivateTeleportPointerEvent.Invoke();
        }

        private void Teleport()
        {
            TeleportEvent.Invoke();
        }
        
//-----------------------------------------
        public void ActivatePoint()
        {
            if (!_teleportPointerActive)
            {
                ActivateTeleportPointer();
            }
        }
        
        public void DeactivatePoint()
        {
            if (_teleportPointerActive)
            {
                DeactivateTeleportPointer();
            }
        }
        
        public void ActivateExtended()
        {
            if (_teleportPointerActive)
            {
                // TeleportEvent fires while TeleportPointerActive is still true; the pointer is
                // hidden only afterwards.
                Teleport();
                DeactivateTeleportPointer();
            }
        }
    }
}
