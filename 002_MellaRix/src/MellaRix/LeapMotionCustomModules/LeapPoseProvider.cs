/*
 * Supplies the palm pose of the hand chosen by Chirality to Unity's pose-driven tracking, or
 * reports no data while no tracked-data provider is set.
 */
using MellaRix.VRInput;
using Leap.Unity;
using UnityEngine;
using UnityEngine.Experimental.XR.Interaction;
using UnityEngine.SpatialTracking;

namespace MellaRix.LeapMotionCustomModules
{
    public class LeapPoseProvider : BasePoseProvider
    {

        public Chirality Chirality;

        public override PoseDataFlags GetPoseFromProvider(out Pose output)
        {
            if (CurrentTrackedDataProvider.CurrentProvider == null)
            {
                output = new Pose();
                return PoseDataFlags.NoData;
            }

            var pose = Leap.Unity.Hands.GetPalmPose(CurrentTrackedDataProvider.GetHand(Chirality));
            // Re-expresses the world-space palm pose relative to this transform's parent, by
            // inverting the parent's point transform and rotation.
            var pos = transform.parent.InverseTransformPoint(pose.position);
            var rot = Quaternion.Inverse(transform.parent.rotation) * pose.rotation;
            output = new Pose(pos, rot);

            return PoseDataFlags.Position | PoseDataFlags.Rotation;
        }
    }
}
