using System.Collections;
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using UnityEngine;

namespace MellaRix.Graspable
{
    /// <summary>
    /// Streams the pose of the graspable parts that this user holds to the other members of the
    /// room: a grasped part is observed by the user's network movement until it is released.
    /// </summary>
    [RequireComponent(typeof(NetworkComponentMovementGraspable))]
    public class GraspableMovement : MonoBehaviour
    {
        /// <summary>How long a released part is still sent, so its final pose reaches the others.</summary>
        private const float RELEASE_DELAY = 0.2f;

        private NetworkComponentMovementGraspable _networkMovement;
        private readonly Dictionary<ComponentScript, Coroutine> _pendingReleases = new Dictionary<ComponentScript, Coroutine>();

        private NetworkComponentMovementGraspable NetworkMovement
        {
            get
            {
                if (_networkMovement == null) _networkMovement = GetComponent<NetworkComponentMovementGraspable>();
                return _networkMovement;
            }
        }

        /// <summary>Starts sending the part's pose (a pending release of it is called off).</summary>
        public void CreateObservation(ComponentScript component)
        {
            if (component == null) return;
            if (_pendingReleases.TryGetValue(component, out Coroutine pending))
            {
                if (pending != null) StopCoroutine(pending);
                _pendingReleases.Remove(component);
            }
            NetworkMovement.ObserveComponent(component);
        }

        /// <summary>
        /// Stops sending the part's pose; <paramref name="delayed"/> keeps sending it a moment
        /// longer so that the pose at release reaches the others.
        /// </summary>
        public void DeleteObservation(ComponentScript component, bool delayed)
        {
            if (component == null) return;
            if (!delayed || !isActiveAndEnabled)
            {
                NetworkMovement.UnobserveComponent(component);
                return;
            }
            if (!_pendingReleases.ContainsKey(component))
                _pendingReleases[component] = StartCoroutine(ReleaseLater(component));
        }

        private IEnumerator ReleaseLater(ComponentScript component)
        {
            yield return new WaitForSeconds(RELEASE_DELAY);
            _pendingReleases.Remove(component);
            if (component != null) NetworkMovement.UnobserveComponent(component);
        }
    }
}
