/*
 * Moves through TeleportToolManager.TeleportPoints as a ring, driven by Next and Prev, and
 * announces the chosen point through OnNewLocations, or null when nothing is selected. The
 * starting point is read again from TeleportLocations on every step, while Delete and
 * ClearEnvironment act on the cached selection. Initialize must run before any other call, because
 * every public method relies on the two objects it stores.
 */
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    public class TeleportPointsSwitchер: MonoBehaviour
    {
        private TeleportToolManager _teleportToolManager;
        private TeleportLocations _teleportLocations;
        private PointTeleport _currentTeleportPoint;

        public void Initialize(TeleportToolManager teleportToolManager, TeleportLocations teleportLocations)
        {
            _teleportToolManager = teleportToolManager;
            _teleportLocations = teleportLocations;
            // On a fresh instance the cached point is still null, so listeners are first told that
            // nothing is selected.
            _teleportToolManager.OnNewLocations.Invoke(_currentTeleportPoint);
        }

        public void Next()
        {
            SetTeleportPoint(1);
        }

        public void Prev()
        {
            SetTeleportPoint(-1);
        }

        private void SetTeleportPoint(int direction)
        {
            // Re-reading the current point here means the step starts from whatever
            // TeleportLocations reports, not from the last value cached by this class.
            _currentTeleportPoint = _teleportLocations.CurrentTeleportPoint;

            // With an empty list there is nothing to move to, so listeners receive null and the
            // cache keeps the value just read.
            if (_teleportToolManager.TeleportPoints.Count <= 0)
            {
                _teleportToolManager.OnNewLocations.Invoke(null);
                return;
            }

            // With no current point, either direction selects the first point instead of stepping.
            if (_currentTeleportPoint == null)
            {
                _currentTeleportPoint = _teleportToolManager.TeleportPoints[0];
                ActivatePpointTeleport(_currentTeleportPoint);
                return;
            }

            // Linear search for the current point, with wrap-around: with three points, Next from
            // index 2 gives index 0 and Prev from index 0 gives index 2. If the point is not in
            // the list, no event is raised.
            for (int i = 0; i < _teleportToolManager.TeleportPoints.Count; i++)
            {
                if (_teleportToolManager.TeleportPoints[i] == _currentTeleportPoint)
                {
                    if (direction > 0)
                    {
                        if (i == _teleportToolManager.TeleportPoints.Count - 1)
                        {
                            _currentTeleportPoint = _teleportToolManager.TeleportPoints[0];
                        }
                        else
                        {
                            _currentTeleportPoint = _teleportToolManager.TeleportPoints[i + 1];
                        }
                    }
                    else
                    {
                        if (i == 0)
                        {
                            _currentTeleportPoint = _teleportToolManager.TeleportPoints[_teleportToolManager.TeleportPoints.Count - 1];
                        }
                        else
                        {
                            _currentTeleportPoint = _teleportToolManager.TeleportPoints[i - 1];
                        }
                    }
                    ActivatePpointTeleport(_currentTeleportPoint);
                    return;
                }
            }

        }

        public void Add()
        {
            _teleportLocations.AddTeleportationPoint();
        }

        /// <summary>
        /// Works on the point cached by the last Next or Prev, so after a delete a second Delete
        /// does nothing until a new point is selected.
        /// </summary>
        public void Delete()
        {
            if (_currentTeleportPoint == null)
            {
                return;
            }

            if (_teleportToolManager.TeleportPoints.Count <= 0)
            {
                return;
            }

            _teleportToolManager.OnRemoveTeleportPoint.Invoke(_currentTeleportPoint);
            _currentTeleportPoint = null;
        }

        /// <summary>
        /// Checks the point before broadcasting; every caller passes the cached field, which is the
        /// value that gets sent.
        /// </summary>
        private void ActivatePpointTeleport(PointTeleport teleportPoint)
        {
            if (teleportPoint == null)
            {
                CCLogger.LogError("Teleport point not found.");
                return;
            }

            if (!_teleportToolManager.TeleportPoints.Contains(teleportPoint))
            {
                CCLogger.LogError("The teleport point does not exist.");
                return;
            }

            _teleportToolManager.OnNewLocations.Invoke(_currentTeleportPoint);
        }

        /// <summary>
        /// Drops the selection and tells listeners that nothing is selected.
        /// </summary>
        public void ClearEnvironment()
        {
            _currentTeleportPoint = null;
            _teleportToolManager.OnNewLocations.Invoke(null);
        }
    }
}
