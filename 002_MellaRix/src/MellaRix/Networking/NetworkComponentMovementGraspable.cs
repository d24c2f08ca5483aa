/*
 * Receiving side of component movement sync for graspable parts. Non-admin clients apply received
 * poses every frame. On an enable message they create a dummy at the sent center that follows the
 * component; on a disable message they restore the sent transform and remove the dummy.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix.Networking
{
    public class NetworkComponentMovementGraspable : NetworkComponentMovementBase
    {
        public void Update()
        {
            // Admins are the senders, so only non-admins apply received data, and only once a
            // first update has arrived.
            if (!UserPermissions.IsAdmin && _receivedData != null)
                TransformationCalculation();
        }

        protected override void SendDummyTransformationLocal(ComponentData componentData, ComponentScript component)
        {
            base.SendDummyTransformationLocal(componentData, component);
            if (componentData.EnableComponent)
                AddDummy(component, componentData.PointTransformation);
            else
                RemoveDummy(component, componentData);
        }

        protected override void SetDummyTransformation(GameObject dummyObject, ComponentScript component,
            Vector3 pointTransformation)
        {
            FollowBehaviour followBehaviour = dummyObject.GetComponent<FollowBehaviour>();
            if (followBehaviour == null) followBehaviour = dummyObject.AddComponent<FollowBehaviour>();

            followBehaviour.MatchScale = true;
            dummyObject.transform.SetPositionAndRotation(pointTransformation, component.transform.rotation);
            // The dummy starts at the center point with the component's rotation and follows the
            // component's transform with matching scale. The position is set again after SetTarget
            // so the dummy ends on the center point.
            followBehaviour.SetTarget(component.transform, true);
            dummyObject.transform.position = pointTransformation;
        }
    }
}
