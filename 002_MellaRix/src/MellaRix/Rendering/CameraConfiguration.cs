/*
 * Abstract base for camera setups that attach extra "effect" cameras to an ICamera, keeping a list
 * of the effect cameras created for each target. Subclasses implement initialization, application
 * and removal, and use CreateEffectCamera to build helper cameras that copy the target's settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Rendering
{
    public abstract class CameraConfiguration
    {
        protected Dictionary<ICamera, List<Camera>> _effectCameras = new Dictionary<ICamera, List<Camera>>();

        public abstract void InitializeCamera(ICamera camera);

        public abstract void SetConfigurationOnCamera(ICamera camera);

        public abstract void RemoveConfigurationFromCamera(ICamera camera);

        public virtual bool IsExclusive => true;

        /// <summary>
        /// Empties the target's list but keeps its key, so a later AddEffectCamera for the same
        /// camera reuses that list.
        /// </summary>
        public virtual void RemoveCamera(ICamera camera)
        {
            if (_effectCameras.ContainsKey(camera))
            {
                _effectCameras[camera].Clear();
            }
        }

        /// <summary>
        /// For an unknown camera this returns a fresh empty list that is not stored, so additions
        /// to it are lost. For a known camera it returns the stored list itself.
        /// </summary>
        public List<Camera> GetEffectCameras(ICamera camera)
        {
            if (!_effectCameras.ContainsKey(camera))
            {
                return new List<Camera>();
            }

            return _effectCameras[camera];
        }

        protected Camera CreateEffectCamera(string name, ICamera targetCamera, int depthModifier = -1, CameraClearFlags clearFlags = CameraClearFlags.Skybox, bool addToEffectCameras = true)
        {
            Camera camera = targetCamera.CreateEffectCamera(name);

            // A disabled camera does not render on its own each frame, so the caller controls when
            // it draws.
            camera.enabled = false;

            camera.CopyFrom(targetCamera.Camera);
            // The local pose is reset after CopyFrom, so the effect camera sits at its parent's
            // origin with no rotation.
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localRotation = Quaternion.identity;

            camera.clearFlags = clearFlags;
            // Lower depth renders earlier. With the default modifier of -1, a target at depth 0
            // gives an effect camera at depth -1, which draws before the target.
            camera.depth = targetCamera.Camera.depth + depthModifier;

            if (addToEffectCameras)
            {
                AddEffectCamera(targetCamera, camera);
            }

            return camera;
        }

        protected void AddEffectCamera(ICamera targetCamera, Camera effectCamera)
        {
            if (!_effectCameras.ContainsKey(targetCamera))
            {
                _effectCameras.Add(targetCamera, new List<Camera>());
            }

            _effectCameras[targetCamera].Add(effectCamera);
        }
    }
}
