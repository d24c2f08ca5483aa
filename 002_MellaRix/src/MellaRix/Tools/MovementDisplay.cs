/*
 * Shows a world-space readout of either a rotation angle or X/Y/Z movement values next to a
 * transform tool, turned toward the active camera. Callers place it and set its text through
 * WriteAngleText or WriteXYZText. Each of these shows one text object, hides the other and marks
 * the display active. While active, Update faces the camera and scales with distance, or hides the
 * display when SuppressDisplay is set. Materials come from the shared ToolsMaterialsManager at
 * Start.
 */
using MellaRix.Rendering;
using MellaRix.Tools.Materials;
using TMPro;
using UnityEngine;

namespace MellaRix.Tools
{
    public class MovementDisplay : MonoBehaviour
    {
        // Rotation
        public TextMeshPro RotationText;
        public MeshRenderer BaseRotation;

        // Translation
        public TextMeshPro MovementText;
        public MeshRenderer BaseMovementX;
        public MeshRenderer BaseMovementY;
        public MeshRenderer BaseMovementZ;

        /// <summary>
        /// Set by SetActive and by the text helpers; Update only faces or hides the display while
        /// this is true.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Read in Update only while the display is active and a camera exists; when true, the
        /// display is deactivated instead of faced toward the camera.
        /// </summary>
        public bool SuppressDisplay { get; set; }

        #region Main
        protected void Start()
        {
            InitializeMaterials();
            RotationText.text = "0°";
        }

        /// <summary>Initializes mesh materials to seamlessly integrate into a scene.</summary>
        protected void InitializeMaterials()
        {
            // Called before the hover materials are read from ToolsMaterialsManager.Instance
            // below.
            Singleton<ToolsMaterialsManager>.Instance.InitializeLocal();

            BaseMovementX.sharedMaterial = ToolsMaterialsManager.Instance.HoverX;
            BaseMovementY.sharedMaterial = ToolsMaterialsManager.Instance.HoverY;
            BaseMovementZ.sharedMaterial = ToolsMaterialsManager.Instance.HoverZ;
            BaseRotation.sharedMaterial = ToolsMaterialsManager.Instance.RotationHover;
        }

        protected void Update()
        {
            if (_isActive && CameraManager.Instance.Active != null)
            {
                if (SuppressDisplay)
                {
                    SetActive(false);
                }
                else
                {
                    // LookAt points the transform's forward axis at the camera.
                    transform.LookAt(CameraManager.Instance.Active.transform);
                    float distance = Vector3.Magnitude(CameraManager.Instance.Active.transform.position - transform.position);
                    // Scale is reset each frame, so within one unit of the camera the display
                    // keeps its base size. Beyond that it grows linearly: at 4 units it is scaled
                    // 4x, keeping its size on screen steady.
                    transform.localScale = Vector3.one;

                    if (distance > 1f)
                    {
                        transform.localScale = Vector3.one * distance;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Activate this display instance.
        /// </summary>
        public void Activate()
        {
            SetActive(true);
        }

        /// <summary>
        /// De-activate this display instance.
        /// </summary>
        public void Deactivate()
        {
            SetActive(false);
        }

        /// <summary>
        /// Set this display instance's active state.
        /// </summary>
        private void SetActive(bool val)
        {
            _isActive = val;

            // The GameObject is toggled only when its current state differs from the requested
            // one.
            if (gameObject.activeSelf != val)
            {
                gameObject.SetActive(val);
            }
        }

        public void WriteAngleText(Vector3 position, float angle, int rotationAxis, bool showBackground = true)
        {
            ActivateRotationText();
            SetPosition(position);

            if (!showBackground)
            {
                // Without a background, the rotation text's first child is hidden and the axis
                // prefix is left out.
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
            // Only empties the text; the display's active state is unchanged.
            RotationText.text = "";
        }

        public void WriteXYZText(Vector3 position, Vector3 axisValue, int offset = 1)
        {
            ActivateMovementText();
            SetPosition(position);

            // Puts the movement text back at a fixed local offset above the display origin on
            // every write.
            MovementText.rectTransform.localPosition = new Vector3(0f, 0.13f, 0f);

            // Each component is truncated toward zero to two decimals, then multiplied by offset.
            // For example, 1.239 becomes 1.23 and -1.239 becomes -1.23, and with offset -1 the
            // value 1.239 becomes -1.23.
            float x = ((int)(axisValue.x * 100f) / 100f) * offset;
            float y = ((int)(axisValue.y * 100f) / 100f) * offset;
            float z = ((int)(axisValue.z * 100f) / 100f) * offset;

            MovementText.text = "X = " + x + "\nY = " + y + "\nZ = " + z;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to X, Y and Z labels; any other axis gives an empty prefix.
        /// </summary>
        private string GetAxisPrefix(int axis)
        {
            string prefix = "";
            switch (axis)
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

        #region Helpers
        /// <summary>
        /// Shows only the movement text and sets _isActive, but does not change the GameObject's
        /// own active state.
        /// </summary>
        private void ActivateMovementText()
        {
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

        /// <summary>
        /// Mirror of ActivateMovementText: shows only the rotation text and sets _isActive.
        /// </summary>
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
        #endregion
    }
}
