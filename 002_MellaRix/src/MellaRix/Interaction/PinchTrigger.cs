/*
 * Drives a time-based trigger from the right-hand pinch: a sphere follows the pinch point and
 * faces the VR camera, and a panel image shows the progress. Each frame Update first checks that a
 * trigger position is valid, meaning the screenshot tool is active or right pinch is enabled. If
 * not, it stops triggering, hides the trigger and exits. Otherwise it positions the trigger, turns
 * pinch press and release into StartTriggering and StopTriggering calls, runs the base update and
 * copies Progress into the image fill.
 */
using UnityEngine.UI;
using UnityEngine;
using MellaRix.VRInput;

namespace MellaRix.Interaction
{
    public class PinchTrigger : TimeBasedTrigger
    {
        [Header("Components")]
        [SerializeField]
        private GameObject _sphere;

        [SerializeField]
        private GameObject _panel;
        private Image _image;
        private bool _isPinching;

        private void Start()
        {
            _image = _panel.GetComponent<Image>();
        }

        protected override void Show()
        {
            _sphere.gameObject.SetActive(true);
            base.Show();
        }

        protected override void Hide()
        {
            _sphere.gameObject.SetActive(false);
            base.Hide();
        }

        protected override void Update()
        {
            // Returning early skips base.Update, so no progress is made on frames without a valid
            // position.
            if (!HandleTriggerPosition()) return;

            if (!_sphere.activeSelf) Show();

            transform.position = VRInputSystem.GetVector(VRInputType.RightPinch);
            transform.LookAt(MainCamera<VRCamera>.Instance.transform);

            // Pinch edges are handled before base.Update, so a pinch that starts this frame
            // already counts in this frame's progress.
            UpdatePinchState();

            base.Update();
            UpdateProgress();
        }

        private bool HandleTriggerPosition()
        {
            if (IsValidTriggerPosition()) return true;

            StopTriggering();
            Hide();
            return false;
        }

        private bool IsValidTriggerPosition()
        {
            if (UserPermissions.IsScreenshotToolActive) return true;

            return VRInputSystem.GetBool(VRInputType.RightPinchEnabled);
        }

        public override void Enable()
        {
            base.Enable();
            // Clearing the flag means a pinch that is already held when the trigger is enabled
            // counts as a new press on the next Update.
            _isPinching = false;
            Show();
            gameObject.SetActive(true);
            // Runs the position check right away, so the sphere shown above is hidden again if no
            // valid position exists yet.
            HandleTriggerPosition();
        }

        public override void Disable()
        {
            base.Disable();
            Hide();
            StopTriggering();
            gameObject.SetActive(false);
        }

        private void UpdatePinchState()
        {
            var isCurrentlyPinching = VRInputSystem.GetBool(VRInputType.RightPinch);

            // Only changes in state act: press starts triggering, release stops it, and a pinch
            // held across frames calls neither.
            if (!_isPinching && isCurrentlyPinching)
                StartTriggering();
            else if (_isPinching && !isCurrentlyPinching) 
                StopTriggering();

            _isPinching = isCurrentlyPinching;
        }

        private void UpdateProgress()
        {
            if (_image != null)
            {
                // Progress is clamped, so values outside 0 to 1 still give a valid fill amount.
                _image.fillAmount = Mathf.Clamp01(Progress);
            }
        }
    }
}
