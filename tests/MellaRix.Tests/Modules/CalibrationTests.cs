using System.Reflection;
using MellaRix.Ergonomics;
using MellaRix.Networking;
using MellaRix.UI;
using MellaRix.User;
using MellaRix.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class CalibrationTests : ModulesHost
    {
        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        private static T Child<T>(Transform parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            return go.AddComponent<T>();
        }

        private GameObject _marker;

        /// <summary>
        /// The main scene with what the scene holds: the headset camera under the XR rig's camera offset (floor offset
        /// 0.1 m, head 1.62 m above it), the ergonomics manager's state machine and its three tasks in its serialized
        /// fields, and the VR main menu (a screen with its background and a bar) in MainMenuManager.MainMenuVR,
        /// initialized as MainMenuManager's Awake does it; then the offline room is entered.
        /// </summary>
        private ErgonomicsSystemManager StartScene()
        {
            LoadMain((type, go) => { if (type == typeof(ErgonomicsSystemManager)) go.AddComponent<CCStateMachine>(); });
            var rig = new GameObject("XR Rig").AddComponent<XRRig>();
            var offset = new GameObject("Camera Offset");
            offset.transform.SetParent(rig.transform);
            offset.transform.localPosition = new Vector3(0f, 0.1f, 0f);
            rig.cameraFloorOffsetObject = offset;
            Transform head = VRCamera.Instance.transform;
            head.SetParent(offset.transform);
            head.localPosition = new Vector3(0.2f, 1.62f, 0.3f);
            head.rotation = Quaternion.Euler(0f, 100f, 0f);

            var manager = (ErgonomicsSystemManager)ErgonomicsSystem.Instance;
            Set(manager, "_configurationTask", Child<ErgonomicsConfigTask>(manager.transform, "config"));
            Set(manager, "_reachAreaTask", Child<ReachAreaTask>(manager.transform, "ReachArea"));
            Set(manager, "_viewAreaTask", Child<ViewAreaTask>(manager.transform, "fov"));
            manager.ConfigurationTask.Identifier = "config";
            manager.GetComponentsInChildren<ReachAreaTask>()[0].Identifier = "ReachArea";
            manager.GetComponentsInChildren<ViewAreaTask>()[0].Identifier = "fov";

            // The ergonomics check's utilities as the scene holds them (floor marker, body tracker, collision
            // warning as in CollisionWarningTests, heart zone), wired into the manager's serialized field.
            new GameObject("Interaction Manager").AddComponent<Leap.Unity.Interaction.InteractionManager>(); // the Leap rig's
            foreach (var chirality in new[] { Leap.Unity.Chirality.Left, Leap.Unity.Chirality.Right })
            {
                var hand = new GameObject(chirality + " Hand");
                hand.AddComponent<Leap.Unity.HandModel>().Handedness = chirality; // the rig's hand models, not tracked
                hand.AddComponent<HandColorizable>();
            }
            var utilities = new GameObject("ErgoCheck", typeof(PhotonView));
            utilities.SetActive(false);
            utilities.transform.SetParent(manager.transform);
            var ergoCheck = utilities.AddComponent<ErgoCheckUtilites>();
            var marker = _marker = new GameObject("Static");
            marker.SetActive(false);
            var tracker = Child<DynamicBodyTracker>(utilities.transform, "Dynamic");
            Set(tracker, "_head", new GameObject("Head").transform);
            Set(tracker, "_neck", new GameObject("Neck").transform);
            tracker.Head.SetParent(tracker.transform);
            tracker.Neck.SetParent(tracker.transform);
            var warningObject = new GameObject("Warning");
            warningObject.SetActive(false);
            var warning = warningObject.AddComponent<WarningCollision>();
            var messageObject = new GameObject("WarningMessage", typeof(PhotonView));
            var message = messageObject.AddComponent<WarningMessage>();
            message.BodyMessagePanel = new GameObject("Body");
            message.HandMessagePanel = new GameObject("Hand");
            var body = new GameObject("Body", typeof(CapsuleCollider));
            body.SetActive(false);
            Set(warning, "_warningMessage", message);
            Set(warning, "_cameraEffect", new GameObject("CameraEffect", typeof(MeshRenderer)).transform);
            Set(warning, "_bodyCollision", body.GetComponent<CapsuleCollider>());
            Set(ergoCheck, "_static", marker);
            Set(ergoCheck, "_dynamic", tracker);
            Set(ergoCheck, "_warningCollision", warning);
            Set(ergoCheck, "_heartZoneNetwork", Child<HeartZoneNetwork>(utilities.transform, "Heart"));
            utilities.SetActive(true);
            Set(manager, "_ergoCheckUtilities", ergoCheck);

            var menu = new GameObject("MainMenuVR").AddComponent<MainMenu>();
            var screen = Child<MenuScreen>(menu.transform, "Screen");
            screen.MainMenuType = MainMenuType.Screen;
            Child<ScreenBackground>(screen.transform, "Background").gameObject.AddComponent<RectTransform>();
            Child<MenuBar>(menu.transform, "Bar").MainMenuType = MainMenuType.Bar;
            MainMenuManager.Instance.MainMenuVR = menu;
            menu.Initialize();
            Frames(3);
            // The user starts a new session (the offline room): its user, spawned from the user prefab, is the admin.
            UserPrefab.Register();
            UserPrefab.Wire();
            NetworkManager.Instance.EnterOfflineRoom();
            Frames(1);
            return manager;
        }

        /// <summary>
        /// The admin's calibration (begins behind the licence check: the tool is called directly) takes the head's
        /// height above the floor, its position and snapped yaw; the check becomes active with the human model
        /// estimated from that height.
        /// </summary>
        [Fact]
        public void CalibrationTakesTheHeadHeightAndTheModelFollows()
        {
            ErgonomicsSystemManager manager = StartScene();
            Assert.True(UserPermissions.IsAdmin);
            Assert.IsType<Networking.User>(NetworkUserManager.Instance.GetAdminNetworkUser());
            ErgoCalibrationTool tool = ErgoCalibrationTool.Instance;

            tool.StartCalibration();
            Assert.False(manager.IsErgonomyActive);
            tool.CalibrationTask();

            Assert.True(manager.IsErgonomyActive);
            Assert.Equal(1.62f, manager.ConfiguredHeight, 3);
            Assert.Equal(new Vector3(0.2f, 1.62f, 0.3f), manager.ConfigurationTask.HeadPosition);
            Assert.Equal(90f, manager.ConfigurationTask.HeadRotation.eulerAngles.y, 2);
            HumanModel expected = UserOffsetManager.Instance.ConfiguredHumanModel(1.62f);
            Assert.Equal(expected.EyeHeight, manager.CurrentHumanModel.EyeHeight, 3);
            Assert.Equal(1.62f, manager.CurrentHumanModel.EyeHeight, 3);
            // The user's standing position is marked on the floor, turned to the snapped yaw.
            Assert.True(_marker.activeSelf);
            Assert.Equal(new Vector3(0.2f, 0f, 0.3f), _marker.transform.position);
            Assert.Equal(90f, _marker.transform.eulerAngles.y, 2);

            tool.StopErgonomyTask();
            Assert.False(manager.IsErgonomyActive);
        }

        /// <summary>The calibration is taken only while one is running (begins behind the licence check).</summary>
        [Fact]
        public void WithoutARunningCalibrationNothingIsTaken()
        {
            ErgonomicsSystemManager manager = StartScene();
            ErgoCalibrationTool.Instance.CalibrationTask();
            Assert.False(manager.IsErgonomyActive);
            Assert.Null(manager.CurrentHumanModel);

            ErgoCalibrationTool.Instance.StartCalibration();
            ErgoCalibrationTool.Instance.StopErgonomyTask();
            ErgoCalibrationTool.Instance.CalibrationTask();
            Assert.False(manager.IsErgonomyActive);
            Assert.Equal(Vector3.zero, manager.ConfigurationTask.HeadPosition);
        }
    }
}
