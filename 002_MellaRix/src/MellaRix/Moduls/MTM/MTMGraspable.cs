/*
 * Forwards the graspable manager's grasp and release events to virtual methods that do nothing
 * here, leaving the behaviour to subclasses. It follows the same pattern as MTMGrab but listens to
 * a different manager.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools.Graspable;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    public class MTMGraspable : MTMTrackingData
    {
        /// <summary>
        /// Handlers are attached only when Start runs.
        /// </summary>
        private void Start()
        {
            GraspableManager.Instance.OnGraspableComponent += OnGraspable;
            GraspableManager.Instance.OnObjectReleased += OnRelease;
        }

        private void OnRelease(ComponentScript script)
        {
            Release(script);
        }

        private void OnGraspable(ComponentScript script, bool isLeft)
        {
            Graspable(script, isLeft);
        }

        protected virtual void Release(ComponentScript script)
        {
        }

        protected virtual void Graspable(ComponentScript script, bool isLeft)
        {
        }
    }
}
