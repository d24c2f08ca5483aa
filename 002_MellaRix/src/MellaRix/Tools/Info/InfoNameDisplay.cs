/*
 * Keeps a name label above a component. SetTarget stores the component and writes its name, then
 * UpdatePlacement, rerun every LateUpdate, lifts the label above the top of the bounds and turns
 * it away from the camera so it faces the viewer. Deactivate clears the target, which halts
 * placement.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Rendering;
using TMPro;
using UnityEngine;

namespace MellaRix.Tools.Info
{
    /// <summary>
    /// Shows the name of a component above its bounds, following the component and facing the
    /// viewer.
    /// </summary>
    public class InfoNameDisplay : MonoBehaviour
    {
        [Tooltip("The label that shows the name.")]
        public TextMeshPro NameText;

        [SerializeField, Tooltip("Height of the label above the top of the bounds.")]
        private float _offset = 0.03f;

        private ComponentScript _target;

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            _target = null;
            gameObject.SetActive(false);
        }

        /// <summary>Shows the component's name.</summary>
        public void SetTarget(ComponentScript component)
        {
            _target = component;
            // Falls back to the first TextMeshPro below this object, inactive ones included.
            if (NameText == null) NameText = GetComponentInChildren<TextMeshPro>(true);
            if (NameText != null) NameText.text = component != null ? component.name : string.Empty;
            UpdatePlacement();
        }

        private void LateUpdate()
        {
            UpdatePlacement();
        }

        private void UpdatePlacement()
        {
            if (_target == null) return;

            _target.RecalculateBounds();
            Bounds bounds = _target.Bounds;
            // Example: a centre y of 1.0 and an extents y of 0.2 place the label at y 1.0 + 0.2 +
            // 0.03 = 1.23.
            transform.position = bounds.center + Vector3.up * (bounds.extents.y + _offset);

            Camera camera = Singleton<CameraManager>.Exists() ? CameraManager.Instance.Active : Camera.main;
            // Skipped when the label and the camera coincide, since LookRotation needs a nonzero
            // direction.
            if (camera != null && transform.position != camera.transform.position)
                transform.rotation = Quaternion.LookRotation(transform.position - camera.transform.position);
        }
    }
}
