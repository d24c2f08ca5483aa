/*
 * Shows a floating readout of either a rotation angle or an X/Y/Z movement value at a given point
 * in the world. Callers write text through WriteAngleText or WriteXYZText, which move the object,
 * show one text, hide the other and mark the display active. While active, Update turns the object
 * toward the camera that CameraManager reports as active each frame and scales it with distance.
 * Setting SuppressDisplay hides the whole object on the next frame that has an active camera.
 */
using MellaRix.Rendering;
using TMPro;
using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    public class PinchMovementDisplay : MonoBehaviour
    {
        public TextMeshPro RotationText;
        public TextMeshPro MovementText;

        /// <summary>
        /// Gates the per-frame work in Update; the text-writing methods set it without enabling the
        /// game object itself.
        /// </summary>
        private bool _isActive;

        public bool SuppressDisplay { get; set; }

        protected void Start()
        {
            RotationText.text = "0°";
        }

        protected void Update()
        {
            if (_isActive)
            {
                if (CameraManager.Instance.Active != null)
                {
                    if (SuppressDisplay)
                    {
                        SetActive(false);
                        return;
                    }

                    // The facing and scaling below are skipped on any frame with no active camera.
                    transform.LookAt(CameraManager.Instance.Active.transform);

                    var cameraDistance = Vector3.Magnitude(CameraManager.Instance.Active.transform.position - transform.position);
                    // Reset every frame so a scale from an earlier, farther frame does not linger
                    // when the camera comes within one unit.
                    transform.localScale = Vector3.one;

                    // Scale grows linearly past one unit, e.g. a camera 3 units away gives scale
                    // 3.
                    if (cameraDistance > 1f)
                    {
                        transform.localScale = Vector3.one * cameraDistance;
                    }
                }
            }
        }

        public void Activate()
        {
            SetActive(true);
        }

        public void Deactivate()
        {
            SetActive(false);
        }

        private void SetActive(bool val)
        {
            _isActive = val;
            // Only toggles the game object when its state differs from the requested one.
            if (this.gameObject.activeSelf != val)
            {
                this.gameObject.SetActive(val);
            }
        }

        public void WriteAngleText(Vector3 position, float angle, int rotationAxis, bool showBackground = true)
        {
            ActivateRotationText();
            SetPosition(position);
            if (!showBackground)
            {
                // The first child of RotationText is hidden here, and nothing in this class shows
                // it again; the axis prefix is also dropped.
                RotationText.transform.GetChild(0).gameObject.SetActive(false);
                RotationText.text = angle.ToString() + "°";
            }
            else
            {
                RotationText.text = GetAxisPrefix(rotationAxis) + angle.ToString() + "°";
            }
        }

        public void ClearAngleText()
        {
            RotationText.text = "";
        }

        public void WriteXYZText(Vector3 position, Vector3 axisValue)
        {
            ActivateMovementText();
            SetPosition(position);

            // Places the movement text 0.13 units above the display's origin in local space.
            MovementText.rectTransform.localPosition = new Vector3(0, 0.13f, 0);

            //Truncate values
            var xValue = ((int)(axisValue.x * 100)) / 100f;
            // The int cast drops digits past two places toward zero, e.g. 1.239 gives 1.23 and
            // -0.567 gives -0.56.
            var yValue = ((int)(axisValue.y * 100)) / 100f;
            var zValue = ((int)(axisValue.z * 100)) / 100f;

            MovementText.text = "X = " + xValue.ToString() + "\nY = " + yValue.ToString() + "\nZ = " + zValue.ToString();
        }

        private string GetAxisPrefix(int axis)
        {
            string prefix = "";
            // Any axis other than 0, 1 or 2 gives an empty prefix, so the text is just the angle,
            // e.g. "45°".
            switch(axis)
            {
                case 0:
                    prefix = "X = ";
                    break;
                case 1:
                    prefix = "Y = ";
                    break;
                case 2:
                    prefix = "Z = ";
                    break;
            }
            return prefix;
        }

        private void ActivateMovementText()
        {
            // Only one of the two texts is visible at a time.
            if (RotationText.gameObject.activeSelf)
            {
                RotationText.gameObject.SetActive(false);
            }
            if (!MovementText.gameObject.activeSelf)
            {
                MovementText.gameObject.SetActive(true);
            }

            _isActive = true;
        }

        private void ActivateRotationText()
        {
            if (!RotationText.gameObject.activeSelf)
            {
                RotationText.gameObject.SetActive(true);
            }
            if (MovementText.gameObject.activeSelf)
            {
                MovementText.gameObject.SetActive(false);
            }

            _isActive = true;
        }

        private void SetPosition(Vector3 position)
        {
            transform.position = position;
        }
    }
}
