using Leap.Unity.Interaction;
using MellaRix.Rendering;
using MellaRix.Tools;
using UnityEngine;

namespace MellaRix.Measurement
{
    /// <summary>
    /// The measuring tape: two grabbable end points joined by a line. The line follows the points
    /// every frame (and moves both points while it is grabbed itself); <see cref="CurrentDistance"/>
    /// is the distance between the points in world units. Activating the tool shows it in front
    /// of the user, deactivating hides it.
    /// </summary>
    public class MeasurementTool : CCTool
    {
        /// <summary>Distance in front of the camera and half length at which the tape appears the first time.</summary>
        private const float SPAWN_DISTANCE = 0.4f;
        private const float SPAWN_HALF_LENGTH = 0.1f;

        public MeasurePoint MeasurementStart;
        public MeasurePoint MeasurementEnd;
        public LineRenderer LineRenderer;
        /// <summary>The grabbable object along the line.</summary>
        public GameObject MeasurementLine;

        private MeasurementManager _manager;
        private InteractionBehaviour _lineInteraction;
        private Vector3 _lastLinePosition;
        private bool _placed;

        /// <summary>The distance between the end points in world units.</summary>
        public float CurrentDistance { get; private set; }

        /// <summary>Hands the manager to the tool; the tool stays hidden until activated.</summary>
        public void Instantiate(MeasurementManager manager)
        {
            _manager = manager;
            if (MeasurementLine != null) _lineInteraction = MeasurementLine.GetComponent<InteractionBehaviour>();
            gameObject.SetActive(IsActive);
        }

        public override void Activate()
        {
            base.Activate();
            gameObject.SetActive(true);
            if (!_placed) PlaceInFrontOfUser();
            UpdateLine();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            gameObject.SetActive(false);
        }

        private void LateUpdate()
        {
            UpdateLine();
        }

        /// <summary>Puts the points left and right of the spot in front of the active camera.</summary>
        private void PlaceInFrontOfUser()
        {
            if (MeasurementStart == null || MeasurementEnd == null) return;
            Camera camera = Singleton<CameraManager>.Exists() ? Singleton<CameraManager>.Instance.Active : Camera.main;
            if (camera == null) return;

            Transform view = camera.transform;
            Vector3 center = view.position + view.forward * SPAWN_DISTANCE;
            MeasurementStart.transform.position = center - view.right * SPAWN_HALF_LENGTH;
            MeasurementEnd.transform.position = center + view.right * SPAWN_HALF_LENGTH;
            _placed = true;
        }

        /// <summary>Measures, draws the line between the points and keeps the grabbable line on it.</summary>
        private void UpdateLine()
        {
            if (MeasurementStart == null || MeasurementEnd == null) return;

            if (MeasurementLine != null && _lineInteraction != null && _lineInteraction.isGrasped)
            {
                // A grabbed line carries both (free) points along.
                Vector3 delta = MeasurementLine.transform.position - _lastLinePosition;
                if (!MeasurementStart.IsSnapped) MeasurementStart.transform.position += delta;
                if (!MeasurementEnd.IsSnapped) MeasurementEnd.transform.position += delta;
            }

            Vector3 start = MeasurementStart.WorldPosition;
            Vector3 end = MeasurementEnd.WorldPosition;
            CurrentDistance = Vector3.Distance(start, end);

            if (LineRenderer != null)
            {
                LineRenderer.positionCount = 2;
                LineRenderer.SetPosition(0, start);
                LineRenderer.SetPosition(1, end);
            }

            if (MeasurementLine != null)
            {
                Transform line = MeasurementLine.transform;
                if (_lineInteraction == null || !_lineInteraction.isGrasped)
                {
                    line.position = Vector3.Lerp(start, end, 0.5f);
                    if (CurrentDistance > 0.00001f) line.rotation = Quaternion.LookRotation(end - start);
                }
                _lastLinePosition = line.position;
            }
        }
    }
}
