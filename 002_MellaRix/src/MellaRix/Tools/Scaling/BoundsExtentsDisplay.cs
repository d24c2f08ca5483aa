using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Rendering;
using MellaRix.Utilities;
using TMPro;
using UnityEngine;

namespace MellaRix.Tools.Scaling
{
    /// <summary>
    /// Labels the three edges of a component's box with its length, width and height in the unit
    /// of the settings (model sizes: the zoom of the scene left out). The labels follow the
    /// component while it moves or is scaled and face the viewer.
    /// </summary>
    public class BoundsExtentsDisplay : MonoBehaviour
    {
        [Tooltip("Labels of the X, Y and Z extent.")]
        public TextMeshPro XText;
        public TextMeshPro YText;
        public TextMeshPro ZText;

        private OrientedBoundingBox _target;

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            _target = null;
            gameObject.SetActive(false);
        }

        /// <summary>Shows the extents of the box.</summary>
        public void SetTarget(OrientedBoundingBox bounds)
        {
            _target = bounds;
            UpdateLabels();
        }

        private void LateUpdate()
        {
            UpdateLabels();
        }

        private void UpdateLabels()
        {
            if (_target == null || _target.Component == null) return;

            SceneScaling scene = _target.Component.GetComponentInParent<SceneScaling>();
            float sceneScale = scene != null && scene.transform.lossyScale.x > 0f ? scene.transform.lossyScale.x : 1f;
            Vector3 size = _target.ScaledSize / sceneScale;
            Camera camera = Singleton<CameraManager>.Exists() ? CameraManager.Instance.Active : Camera.main;

            UpdateLabel(XText, Axis.X, Mathf.Abs(size.x), camera);
            UpdateLabel(YText, Axis.Y, Mathf.Abs(size.y), camera);
            UpdateLabel(ZText, Axis.Z, Mathf.Abs(size.z), camera);
        }

        /// <summary>Puts the label on the middle of the axis' edge nearest to the viewer.</summary>
        private void UpdateLabel(TextMeshPro label, Axis axis, float length, Camera camera)
        {
            if (label == null) return;

            label.text = UnitUtility.ValueToDisplayName(length);
            _target.GetEdgePositions(axis, out Vector3 e1, out Vector3 e2, out Vector3 e3, out Vector3 e4);
            Vector3 position = e1;
            if (camera != null)
            {
                Vector3 eye = camera.transform.position;
                foreach (Vector3 e in new[] { e2, e3, e4 })
                {
                    if ((e - eye).sqrMagnitude < (position - eye).sqrMagnitude) position = e;
                }
                label.transform.rotation = Quaternion.LookRotation(position - eye);
            }
            label.transform.position = position;
        }
    }
}
