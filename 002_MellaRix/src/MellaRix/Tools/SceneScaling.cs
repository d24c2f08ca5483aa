using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Interaction;
using MellaRix.Tools.Scaling;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Tools
{
    [RequireComponent(typeof(SceneScript))]
    public class SceneScaling : MonoBehaviour
    {
        public class ScaleChangedEvent : UnityEvent<float> { }

        /// <summary>
        /// Assumes uniform scale; only x is read.
        /// </summary>
        public float CurrentScale => _scene.transform.localScale.x;
        public float ScaleFactor = 2f;

        public ScaleChangedEvent OnScaleChanged = new ScaleChangedEvent();

        private SceneScript _scene;

        private void Start()
        {
            _scene = GetComponent<SceneScript>();
            _scene.SceneScaling = this;
        }

        public void ScaleUp()
        {
            // Frame-rate dependent: at 90 fps with factor 2, one call goes from 1.0 to about
            // 1.011.
            SetScale(Mathf.Lerp(CurrentScale, CurrentScale * ScaleFactor, Time.deltaTime));
        }

        public void ScaleDown()
        {
            // Mirrors ScaleUp: 1.0 becomes about 0.994 per call at 90 fps.
            SetScale(Mathf.Lerp(CurrentScale, CurrentScale / ScaleFactor, Time.deltaTime));
        }

        public void ResetScale()
        {
            // Also blocked while the scaling tool is active.
            SetScale(1f);
        }

        /// <summary>
        /// Set the scene's parent as new scale and position the scene. Only is the scale tool not active.
        /// </summary>
        /// <param name="scale">The scale.</param>
        /// <param name="suppressEvent">If set to <c>true</c> suppress event.</param>
        public void SetScale(float scale, bool suppressEvent = false)
        {
            ScalingTool scalingTool = Singleton<ScalingManager>.Instance.GetScalingTool();
            //ignore while the scaling tool is active
            if (scalingTool != null && scalingTool.IsActive)
            {
                return;
            }

            var newScale = new Vector3(scale, scale, scale);
            // The pivot is moved before scaling, so the scene grows around its base rather than
            // around its old origin.
            SetZoomPosition();

            transform.localScale = newScale;

            if (!suppressEvent)
            {
                // Listeners receive the requested scale; the event is still raised when the value
                // has not changed.
                OnScaleChanged.Invoke(scale);
            }
        }

        /// <summary>
        /// Position the scene to the new parent scale
        /// </summary>
        private void SetZoomPosition()
        {
            List<IAssemblyTreeScript> assemblies = _scene.Assemblies;
            Bounds sceneBounds = _scene.CurrentBounds;

            //Reposition the assemblies inside the scene after scaling and move it with the new scale
            Vector3 newPosition = new Vector3(sceneBounds.center.x, sceneBounds.center.y - sceneBounds.extents.y, sceneBounds.center.z);

            // The offset by which the pivot moves, taken before the move.
            Vector3 moveDirection = newPosition - transform.position;

            transform.position = newPosition;

            // Assemblies are shifted back by the same offset so they keep their world position
            // while the pivot moves.
            for (int i = 0; i < assemblies.Count; i++)
            {
                (assemblies[i] as AssemblyTreeScript).transform.position -= moveDirection;
            }
        }
    }
}
