/*
 * Links ScalingTool to ScaleHandle. It records the axis handle under the pointer through the
 * OnHover event. A desktop object-select click while the tool is active passes that handle's
 * direction to ScalingTool.AddDirection. It also maps directions to axis highlighting on the
 * handle. ScalingTool calls Initialize while creating its sub-tools.
 */
using System.Collections.Generic;
using UnityEngine;
using MellaRix.Utilities;
using MellaRix.DesktopMode;

namespace MellaRix.Tools.Scaling
{
    public class ScalingToolInteraction : MonoBehaviour
    {
        private ScaleHandle _scaleHandle = null;

        private ScalingTool _scalingTool = null;

        /// <summary>
        /// Null when nothing is hovered; leaving a handle clears it.
        /// </summary>
        private AxisHandleHover _currentHandle = null;

        public void Initialize(ScalingTool scalingTool, ScaleHandle scaleHandle)
        {
            _scalingTool = scalingTool;
            _scaleHandle = scaleHandle;

            _scalingTool.OnHover += Hover;

            DesktopInputManager.Instance.OnObjectSelect += DesktopRaycastHit;
        }

        private void Hover(AxisHandleHover handle, bool hover)
        {
            _currentHandle = hover ? handle : null;
        }

        /// <summary>
        /// The hit list itself is not used; only the currently hovered handle counts.
        /// </summary>
        private void DesktopRaycastHit(List<RaycastHit> hits)
        {
            if (!UserPermissions.IsDesktopMode) return;

            if (_currentHandle == null) return;

            if (!_scalingTool.IsActive) return;

            _scalingTool.AddDirection(_currentHandle.ScaleAxisHandle.Direction);
        }

        /// <summary>
        /// With all set to true, every axis is selected whatever the direction. Opposite directions
        /// select the same axis pair, and any other value deselects.
        /// </summary>
        public void AddDirection(Direction direction, bool all = false)
        {
            if (all) { _scaleHandle.SetSelectAllAxis(); return; }

            switch (direction)
            {
                case Direction.UP:
                case Direction.DOWN:
                    _scaleHandle.SetSelectAxis(Direction.UP, Direction.DOWN);
                    break;

                case Direction.LEFT:
                case Direction.RIGHT:
                    _scaleHandle.SetSelectAxis(Direction.LEFT, Direction.RIGHT);
                    break;

                case Direction.FORWARD:
                case Direction.BACK:
                    _scaleHandle.SetSelectAxis(Direction.FORWARD, Direction.BACK);
                    break;

                default:
                    _scaleHandle.SetDeselectAxis();
                    break;
            }
        }

        public void SetDeselectAxis()
        {
            _scaleHandle.SetDeselectAxis();
        }
    }
}
