/*
 * Each frame moves the left and right AnchorHand objects to the palm poses of the currently
 * tracked hands and shows only the sides seen this frame; both start hidden.
 */
using UnityEngine;

namespace MellaRix.VRInput
{
    public class AnchorManager : Singleton<AnchorManager>
    {
        [Header("Hands")]
        [SerializeField] private AnchorHand _left;
        [SerializeField] private AnchorHand _right;

        public AnchorHand GetHand(Chirality chirality)
        {
            return (chirality == Chirality.Left) ? _left : _right;
        }

        private void Start()
        {
            _left.gameObject.SetActive(false);
            _right.gameObject.SetActive(false);
        }

        private void Update()
        {
            Leap.Hand[] hands;
            // A null array means no provider is active; the hands then keep their last pose and
            // active state. An empty array hides both.
            if ((hands = CurrentTrackedDataProvider.GetHands()) == null) return;

            bool trackLeftAgain = false;
            bool trackRightAgain = false;
            foreach(var h in hands )
            {
                Pose handPose = Leap.Unity.Hands.GetPalmPose(h);
                if(h.IsLeft)
                {
                    trackLeftAgain = true;
                    _left.transform.SetPositionAndRotation(handPose.position, handPose.rotation);
                }
                else
                {
                    trackRightAgain = true;
                    _right.transform.SetPositionAndRotation(handPose.position, handPose.rotation);
                }
            }
            // SetActive is called only on change, so the AnchorPoint enable and disable handlers
            // run once per transition rather than every frame.
            if(trackLeftAgain != _left.gameObject.activeSelf)
            {
                _left.gameObject.SetActive(trackLeftAgain);
            }
            if(trackRightAgain != _right.gameObject.activeSelf)
            {
                _right.gameObject.SetActive(trackRightAgain);
            }
        }
    }
}
