using MellaRix.Ergonomics;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.User
{
    /// <summary>
    /// Lets the local user see the scene from the eye height of a human model (a body percentile):
    /// the XR rig's camera offset is moved up or down so that the headset's current height becomes
    /// the model's eye height. ResetHeight puts the offset back, so the user sees from their own
    /// height again.
    /// </summary>
    public class UserOffsetManager : Singleton<UserOffsetManager>
    {
        private HumanModel _humanModel;
        private bool _hasBaseOffset;
        private float _baseOffset;

        /// <summary>
        /// World height of the floor of the user's tracking space (the rig's camera offset object),
        /// from which head heights are measured; 0 without an XR rig.
        /// </summary>
        public float ConfiguredOffset
        {
            get
            {
                Transform offset = GetFloorOffset();
                return offset != null ? offset.position.y : 0f;
            }
        }

        /// <summary>
        /// Current height of the headset above the floor of the tracking space, in metres; 0 without
        /// an XR rig.
        /// </summary>
        public float EyeHeight
        {
            get
            {
                Transform offset = GetFloorOffset();
                if (offset == null)
                    return 0f;
                return MainCamera<VRCamera>.Instance.Camera.transform.position.y - offset.position.y;
            }
        }

        /// <summary>
        /// The human model set with SetHumanModel, or else the model estimated from the given eye
        /// height.
        /// </summary>
        public HumanModel ConfiguredHumanModel(float eyeHeight)
        {
            return _humanModel != null ? _humanModel : HumanModelUtility.GetEstimatedHumanModel(eyeHeight);
        }

        /// <summary>
        /// Moves the view so that the headset is at the model's eye height (the user is taken to be
        /// standing upright now); null resets the height.
        /// </summary>
        public void SetHumanModel(HumanModel humanModel)
        {
            if (humanModel == null)
            {
                ResetHeight();
                return;
            }

            _humanModel = humanModel;
            Transform offset = GetFloorOffset();
            if (offset == null)
                return;

            if (!_hasBaseOffset)
            {
                _baseOffset = offset.localPosition.y;
                _hasBaseOffset = true;
            }

            // The head's height in the offset's space stays as tracked; the offset makes up the rest.
            float headLocal = offset.InverseTransformPoint(MainCamera<VRCamera>.Instance.Camera.transform.position).y;
            SetOffset(offset, humanModel.EyeHeight - headLocal);
            CCLogger.LogInfo("Eye height set to " + humanModel.EyeHeight.ToString("0.00") + " m (" + humanModel.Name + ")");
        }

        /// <summary>
        /// Forgets the human model and gives the rig back the offset it had before the first model.
        /// </summary>
        public void ResetHeight()
        {
            _humanModel = null;
            Transform offset = GetFloorOffset();
            if (offset != null && _hasBaseOffset)
                SetOffset(offset, _baseOffset);
        }

        private static void SetOffset(Transform offset, float y)
        {
            Vector3 position = offset.localPosition;
            position.y = y;
            offset.localPosition = position;
        }

        /// <summary>
        /// The rig's camera offset object (or the headset camera's parent), null outside VR.
        /// </summary>
        private static Transform GetFloorOffset()
        {
            MainCamera<VRCamera> vrCamera = MainCamera<VRCamera>.Instance;
            if (vrCamera == null)
                return null;

            XRRig rig = vrCamera.GetComponentInParent<XRRig>();
            if (rig != null && rig.cameraFloorOffsetObject != null)
                return rig.cameraFloorOffsetObject.transform;
            return vrCamera.Camera.transform.parent;
        }
    }
}
