/*
 * Shows the ground-snapping plane during position drags and decides each frame whether a proposed
 * handle position should rest the selection on the floor. The manager calls Initialize and the
 * show and hide methods, and the behaviour calls CheckFloorSnap while moving.
 */
using UnityEngine;

namespace MellaRix.Tools.DesktopMovement
{
    public class DesktopMovementVisualization : MonoBehaviour
    {
        // Variables
        private DesktopMovementManager _desktopMovementManager;
        private GroundSnapping _groundSnapping;


        private void Start()
        {
            // Searched among inactive children too; without it, floor snapping is off.
            _groundSnapping = GetComponentInChildren<GroundSnapping>(true);
        }

        public void Initialize(DesktopMovementManager modificationManager)
        {
            _desktopMovementManager = modificationManager;
        }
        public void HideVisualization()
        {
            if (_desktopMovementManager.MovementObject.Type == ModifyType.Position)
            {
                HideMovementVisualization();
                return;
            }

            HideRotationVisualization();
        }

        public void ShowVisualization()
        {
            if (_desktopMovementManager.MovementObject.Type == ModifyType.Position)
            {
                ShowMovementVisualization();
                return;
            }
            ShowRotationVisualization();
        }

        /// <summary>
        /// Compares the bottom of the bounds at the current and proposed handle heights. Example:
        /// half-height 0.5, handle at 0.6 and proposal 0.45 give 0.1 and -0.05; the signs differ,
        /// so the plane shows and true is returned. While the plane is visible, true is returned;
        /// it hides only once the proposed bottom is more than SnapPosStep from the floor.
        /// </summary>
        public bool CheckFloorSnap(Vector3 position)
        {
            if (_groundSnapping == null)
            {
                return false;
            }

            var positionDistance = position.y - _desktopMovementManager.SelectionBounds.extents.y;
            var objectDistance = _desktopMovementManager.MovementObject.transform.position.y - _desktopMovementManager.SelectionBounds.extents.y;

            // check if the floor height is crossed
            var differentSign = Mathf.Sign(positionDistance) != Mathf.Sign(objectDistance);
            // A handle already resting on the floor has distance zero and does not count as
            // crossing; the visible branch below holds it instead.
            var groundSnap = differentSign && objectDistance != 0;
            if (groundSnap)
            {
                if (!_groundSnapping.Visible)
                {
                    _groundSnapping.ShowPlane(position, _desktopMovementManager.SelectionBounds.size);
                }

                return true;
            }

            if (_groundSnapping.Visible)
            {
                if (Mathf.Abs(positionDistance) > _desktopMovementManager.DesktopMovementBehaviour.SnapPosStep)
                {
                    _groundSnapping.HidePlane();
                }

                return true;
            }

            return false;
        }

        private void ShowMovementVisualization()
        {
            if (_groundSnapping != null)
            {
                _groundSnapping.Activate();
            }
        }

        private void HideMovementVisualization()
        {
            if (_groundSnapping != null)
            {
                _groundSnapping.Deactivate();
            }
        }

        private void ShowRotationVisualization()
        {
            
        }

        private void HideRotationVisualization()
        {
            
        }

        private void DeactiveVisualization()
        {
            
        }
    }
}
