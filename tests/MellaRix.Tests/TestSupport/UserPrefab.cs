/*
 * Builds on demand the GameObject tree that each client's user object is spawned from, and
 * registers that builder under the name "User"; Wire loads the object by the same name, so it
 * needs Register to have run first. Build creates an inactive root and adds every part as a named
 * child through Child. It writes the references into the private fields of User and its parts
 * through Set, by reflection, and activates the root only at the end. MovementPart puts the pinch
 * detector, ground snapping and movement state on one shared child object.
 */
using System.Reflection;
using Leap.Unity;
using MellaRix.Graspable;
using MellaRix.Networking;
using MellaRix.Networking.Voice;
using MellaRix.Tools.PinchMovement;
using MellaRix.UI;
using MellaRix.Utilities;
using Photon.Pun;
using TMPro;
using UnityEngine;

namespace MellaRix.Tests
{
    /// <summary>
    /// The "User" prefab that NetworkManager's inspector holds and PhotonNetwork.Instantiate spawns for each client in a
    /// room, written as GameObjects from what User and its parts look up: the user with its avatar switcher and cloned
    /// hands, the camera rig, the head and camera avatars, the hand accents, the name/percentile/speaker tags, the voice,
    /// the pinch movement state and the graspable movement.
    /// </summary>
    public static class UserPrefab
    {
        /// <summary>Registers the prefab as the resource "User".</summary>
        public static void Register() => UnityEngine.StandIn.Player.RegisterPrefab("User", Build);

        /// <summary>NetworkManager's inspector field: the registered prefab.</summary>
        public static void Wire() => NetworkManager.Instance.UserPrefabs = Resources.Load<GameObject>("User");

        private static GameObject Build()
        {
            var root = new GameObject("User");
            // While the root is inactive, components added below it get no Awake or OnEnable, so
            // none of them runs before its fields are wired at the steps below.
            root.SetActive(false);
            root.AddComponent<PhotonView>();
            Networking.User user = root.AddComponent<Networking.User>();
            AvatarSwitcher switcher = root.AddComponent<AvatarSwitcher>();

            CameraRig rig = Child<CameraRig>(root, "CameraRig");
            // The nesting is CameraRig, then CameraParent, then MainCamera, each parented to the
            // one before.
            rig.CameraParent = Child<Transform>(rig.gameObject, "CameraParent");
            rig.MainCamera = Child<Transform>(rig.CameraParent.gameObject, "MainCamera");
            Set(user, "_cameraRig", rig);

            HeadAvatarController head = Child<HeadAvatarController>(root, "HeadAvatar");
            head.Head = Child<Transform>(head.gameObject, "Head").gameObject;
            head.Body = Child<Transform>(head.gameObject, "Body").gameObject;
            // Neck and Plexo both sit below Body, each with a single material slot.
            head.Neck = Renderer(head.Body, "Neck", 1);
            head.Plexo = Renderer(head.Body, "Plexo", 1);
            Set(user, "_headAvatarController", head);

            CameraAvatarController desktop = Child<CameraAvatarController>(root, "CameraAvatar");
            // The desktop avatar's camera renderer gets four material slots, each filled by
            // Renderer with its own shaderless Material.
            Set(desktop, "_cameraRenderer", Renderer(desktop.gameObject, "Camera", 4));
            Set(user, "_desktopAvatarController", desktop);

            HandModelManager hands = Child<HandModelManager>(root, "ClonedHands");
            // One ClonedHands object is referenced by both the avatar switcher and the user.
            Set(switcher, "_clonedHands", hands.gameObject);
            Set(user, "_handModelManager", hands);
            // For "Left" this makes the child "LeftHand" and writes the field "_leftHandAccentor";
            // for "Right" it makes "RightHand" and "_rightHandAccentor".
            foreach (string side in new[] { "Left", "Right" })
            {
                NetworkHandAccents accents = Child<NetworkHandAccents>(hands.gameObject, side + "Hand");
                Set(accents, "AccentJoints", new[] { Renderer(accents.gameObject, "Joint", 1) });
                Set(user, "_" + side.ToLowerInvariant() + "HandAccentor", accents);
            }

            UserStatus status = Child<UserStatus>(root, "UserStatus");
            TextStatus username = Child<TextStatus>(status.gameObject, "Username");
            // The TextMeshPro sits on the Username object itself, not on a child.
            username.Text = username.gameObject.AddComponent<TextMeshPro>();
            PercentileStatus percentile = Child<PercentileStatus>(status.gameObject, "Percentile");
            // The percentile image is the child "Remote", its value text hangs below that image as
            // "Value", and the height text is a second child of Percentile.
            SpriteRenderer image = Child<SpriteRenderer>(percentile.gameObject, "Remote");
            Set(percentile, "_image", image);
            Set(percentile, "_percentile", Child<TextMeshPro>(image.gameObject, "Value"));
            Set(percentile, "_height", Child<TextMeshPro>(percentile.gameObject, "Height"));
            Set(status, "_usernameStatus", username);
            Set(status, "_percentileStatus", percentile);
            // The speaker tag is a plain Status, with no text or image wired.
            Set(status, "_speakerStatus", Child<Status>(status.gameObject, "Speaker"));
            Set(user, "_userStatus", status);

            VoiceHandler voice = Child<VoiceHandler>(root, "Voice");
            // The AudioSource shares the Voice object with the VoiceHandler.
            voice.gameObject.AddComponent<AudioSource>();
            Set(user, "_voiceCharacter", voice);

            MovementState movement = MovementPart(root);
            Set(user, "_movementState", movement);
            Set(user, "_graspableMovement", Child<GraspableMovement>(root, "Graspable"));

            root.SetActive(true);
            return root;
        }

        /// <summary>The pinch movement state: its pinch detector, ground snapping and one networked pinch per hand.</summary>
        private static MovementState MovementPart(GameObject root)
        {
            // The child "MovementState" carries the detector, the ground snapping and the
            // MovementState. Because they share one object, GetComponent on any of them finds the
            // others.
            CustomPinchDetector detector = Child<CustomPinchDetector>(root, "MovementState");
            MovementStateGroundSnapping snapping = detector.gameObject.AddComponent<MovementStateGroundSnapping>();
            snapping.SnapView = Child<SnapToGroundView>(detector.gameObject, "SnapView");
            snapping.SnapView.GroundPlaneTransform = Child<Transform>(snapping.SnapView.gameObject, "GroundPlane");
            MovementState movement = detector.gameObject.AddComponent<MovementState>();
            foreach (Leap.Unity.Chirality chirality in new[] { Leap.Unity.Chirality.Left, Leap.Unity.Chirality.Right })
            {
                // Chirality's enum name makes the child names "LeftPinch" and "RightPinch". Each
                // pinch is stored both in the detector's property and in the movement state's
                // private field.
                PinchDetectorNetwork pinch = Child<PinchDetectorNetwork>(detector.gameObject, chirality + "Pinch");
                pinch.Chirality = chirality;
                if (chirality == Leap.Unity.Chirality.Left) detector.LeftPinchDetector = pinch;
                else detector.RightPinchDetector = pinch;
                Set(movement, chirality == Leap.Unity.Chirality.Left ? "_leftPinchDetector" : "_rightPinchDetector", pinch);
            }
            return movement;
        }

        /// <summary>
        /// Adds a MeshRenderer child whose sharedMaterials is a fresh array of the given length,
        /// each slot a new Material built with a null shader; a count of 0 gives an empty array.
        /// </summary>
        private static MeshRenderer Renderer(GameObject parent, string name, int materials)
        {
            MeshRenderer renderer = Child<MeshRenderer>(parent, name);
            var slots = new Material[materials];
            for (int i = 0; i < materials; i++) slots[i] = new Material((Shader)null);
            renderer.sharedMaterials = slots;
            return renderer;
        }

        /// <summary>
        /// The new object is parented with worldPositionStays false, so it keeps an identity local
        /// transform under its parent. For T = Transform, GetComponent returns the transform every
        /// GameObject already has, so nothing is added.
        /// </summary>
        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>
        /// Only private instance fields declared on the target's own runtime type are found, not
        /// those of its base classes. A name that matches no field makes GetField return null, so
        /// SetValue throws a NullReferenceException.
        /// </summary>
        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
