/*
 * Applies received component movement on non-admin clients each frame. For each client it also
 * decides whether a dummy object follows its component or the component follows the dummy.
 */
namespace MellaRix.Networking
{
    public class NetworkComponentMovement : NetworkComponentMovementBase
    {
        public void Update()
        {
            // Transformation is computed only on non-admin clients and only after some data has
            // arrived.
            if (!UserPermissions.IsAdmin && _receivedData != null)
            {
                TransformationCalculation();
            }
        }

        protected override void SendDummyTransformationLocal(ComponentData componentData, CAD2VR.UnityExport.ObjectScripts.ComponentScript component)
        {
            base.SendDummyTransformationLocal(componentData, component);

            // Only non-owner views add or remove the dummy here, according to the EnableComponent
            // flag.
            if (!_photonView.IsMine)
            {
                if (componentData.EnableComponent)
                {
                    AddDummy(component, componentData.PointTransformation);
                }
                else
                {
                    RemoveDummy(component, componentData);
                }
            }
        }

        protected override void SetDummyTransformation(UnityEngine.GameObject dummyObject, CAD2VR.UnityExport.ObjectScripts.ComponentScript component, UnityEngine.Vector3 pointTransformation)
        {
            // On the owning admin client the dummy is the follower and tracks the component; on
            // every other client the roles swap and the component tracks the dummy.
            if (_photonView.IsMine && UserPermissions.IsAdmin)
            {
                // An existing FollowBehaviour is reused so repeated calls don't stack components.
                var followBehaviour = dummyObject.GetComponent<Utilities.FollowBehaviour>();
                if (followBehaviour == null)
                {
                    followBehaviour = dummyObject.AddComponent<Utilities.FollowBehaviour>();
                }

                followBehaviour.MatchScale = true;
                dummyObject.transform.SetPositionAndRotation(pointTransformation, component.transform.rotation);
                followBehaviour.SetTarget(component.transform, true);
                // Position is set again after SetTarget so the dummy ends at pointTransformation
                // even if SetTarget moved it.
                dummyObject.transform.position = pointTransformation;
            }
            else
            {
                var followBehaviour = component.gameObject.GetComponent<Utilities.FollowBehaviour>();
                if (followBehaviour == null)
                {
                    followBehaviour = component.gameObject.AddComponent<Utilities.FollowBehaviour>();
                }

                followBehaviour.MatchScale = true;
                dummyObject.transform.SetPositionAndRotation(pointTransformation, component.transform.rotation);
                followBehaviour.SetTarget(dummyObject.transform, true);
                dummyObject.transform.position = pointTransformation;
            }
        }
    }
}
