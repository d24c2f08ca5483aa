/*
 * Drives the height manager's preset switching against a hand-built XR rig and checks where the
 * tracked head lands in world space. StartScene puts the head at local 1.70 m under a camera
 * offset at local 0.1 m, so it starts at 1.80 m world. Presets move it to a profile's eye height;
 * None, a reset or a toggle-off decide whether that 1.80 comes back. Each test builds its own rig,
 * so _offset and _head only hold the current test's objects.
 */
using MellaRix.Ergonomics;
using MellaRix.UI.HandMenu;
using MellaRix.User;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class HeightPresetTests : ModulesHost
    {
        private Transform _offset;
        private Transform _head;

        /// <summary>
        /// The main scene with what the scene holds: the headset camera under the XR rig's camera offset (the head
        /// tracked at 1.70 m), and the height manager's percentile fields pointing at HumanModel's profiles.
        /// </summary>
        private HeightChangeManager StartScene()
        {
            LoadMain();
            var rig = new GameObject("XR Rig").AddComponent<XRRig>();
            var offset = new GameObject("Camera Offset");
            offset.transform.SetParent(rig.transform);
            offset.transform.localPosition = new Vector3(0f, 0.1f, 0f);
            // The rig is given this child as its floor offset, the transform whose localPosition
            // the tests read back through _offset.
            rig.cameraFloorOffsetObject = offset;
            _offset = offset.transform;
            _head = VRCamera.Instance.transform;
            _head.SetParent(_offset);
            _head.localPosition = new Vector3(0f, 1.70f, 0f);

            HeightChangeManager manager = HeightChangeManager.Instance;
            manager.Female5 = HumanModel.FIVE_PERCENTILE_FEMALE;
            manager.Female50 = HumanModel.FIFTY_PERCENTILE_FEMALE;
            manager.Female95 = HumanModel.NINETYFIVE_PERCENTILE_FEMALE;
            manager.Male5 = HumanModel.FIVE_PERCENTILE_MALE;
            manager.Male50 = HumanModel.FIFTY_PERCENTILE_MALE;
            manager.Male95 = HumanModel.NINETYFIVE_PERCENTILE_MALE;
            Frames(3);
            return manager;
        }

        [Fact]
        public void PresetPutsTheHeadAtTheModelsEyeHeightAndNoneGivesTheOwnHeightBack()
        {
            HeightChangeManager manager = StartScene();

            manager.SwitchTo(HandMenuTypes.Ergo, HumanModelType.Female5, true);
            Assert.Equal(HumanModel.FIVE_PERCENTILE_FEMALE.EyeHeight, _head.position.y, 3);

            manager.SwitchTo(HandMenuTypes.Ergo, HumanModelType.Male95, true);
            Assert.Equal(HumanModel.NINETYFIVE_PERCENTILE_MALE.EyeHeight, _head.position.y, 3);
            // While a preset is active, the test expects the offset manager to return that very
            // profile instance for an argument of 0.
            Assert.Same(HumanModel.NINETYFIVE_PERCENTILE_MALE, UserOffsetManager.Instance.ConfiguredHumanModel(0f));

            manager.SwitchTo(HandMenuTypes.Ergo, HumanModelType.None, true);
            // None restores 0.1 + 1.70 = 1.80 and the offset's own 0.1, so both head and offset
            // are back where StartScene put them.
            Assert.Equal(1.80f, _head.position.y, 3);
            Assert.Equal(0.1f, _offset.localPosition.y, 3);
        }

        /// <summary>Toggle-off keeps the height; SaveHeight re-applies the last preset after a reset.</summary>
        [Fact]
        public void ToggleOffKeepsTheHeightAndSaveHeightReappliesTheLastPreset()
        {
            HeightChangeManager manager = StartScene();
            manager.SwitchTo(HandMenuTypes.Ergo, HumanModelType.Male50, true);
            // Passing false for the active preset is the toggle-off; the head stays at that
            // preset's eye height.
            manager.SwitchTo(HandMenuTypes.Ergo, HumanModelType.Male50, false);
            Assert.Equal(HumanModel.FIFTY_PERCENTILE_MALE.EyeHeight, _head.position.y, 3);

            manager.ResetHeight();
            Assert.Equal(1.80f, _head.position.y, 3);
            // After the reset, SaveHeight brings back the last preset, Male50, rather than keeping
            // the own 1.80.
            manager.SaveHeight();
            Assert.Equal(HumanModel.FIFTY_PERCENTILE_MALE.EyeHeight, _head.position.y, 3);
        }

        /// <summary>
        /// The estimate between two profiles interpolates by eye height; the calibration tool shows the head's height
        /// above the floor of the tracking space.
        /// </summary>
        [Fact]
        public void EstimatedModelAndCalibrationEyeHeight()
        {
            StartScene();
            float low = HumanModel.FIVE_PERCENTILE_FEMALE.EyeHeight, high = HumanModel.FIFTY_PERCENTILE_FEMALE.EyeHeight;
            HumanModel estimated = UserOffsetManager.Instance.ConfiguredHumanModel((low + high) / 2f);
            // An eye height halfway between two profiles gives a model whose eye height and body
            // height both sit at the midpoint of those profiles.
            Assert.Equal((low + high) / 2f, estimated.EyeHeight, 3);
            Assert.Equal((HumanModel.FIVE_PERCENTILE_FEMALE.Height + HumanModel.FIFTY_PERCENTILE_FEMALE.Height) / 2f, estimated.Height, 3);

            // The expected text uses the same ToString format, so the culture's decimal separator
            // matches; 1.70 rather than the world 1.80 shows the offset's 0.1 is not counted.
            Assert.Equal(1.70f.ToString("0.00") + "m", ErgoCalibrationTool.Instance.GetEyeHeight());
        }
    }
}
