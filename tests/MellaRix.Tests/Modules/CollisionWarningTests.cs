using System.Reflection;
using MellaRix.Ergonomics;
using Photon.Pun;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class CollisionWarningTests : ModulesHost
    {
        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// The warning object as its prefab holds it (message panels with their PhotonView, the camera effect, the
        /// body capsule). The body capsule follows the neck down to the floor; a design part staying in the
        /// capsule (the trigger messages the physics engine would send) raises the BODY warning, and leaving it
        /// clears it.
        /// </summary>
        [Fact]
        public void BodyCapsuleFollowsTheNeckAndAPartInsideRaisesTheBodyWarning()
        {
            LoadMain();
            new GameObject("Interaction Manager").AddComponent<Leap.Unity.Interaction.InteractionManager>(); // the Leap rig's, no hands
            var root = new GameObject("Warning");
            root.SetActive(false);
            var warning = root.AddComponent<WarningCollision>();
            var messageObject = new GameObject("WarningMessage", typeof(PhotonView));
            var message = messageObject.AddComponent<WarningMessage>();
            message.BodyMessagePanel = new GameObject("Body");
            message.HandMessagePanel = new GameObject("Hand");
            var effect = new GameObject("CameraEffect", typeof(MeshRenderer));
            var body = new GameObject("Body", typeof(CapsuleCollider));
            body.SetActive(false);
            Set(warning, "_warningMessage", message);
            Set(warning, "_cameraEffect", effect.transform);
            Set(warning, "_bodyCollision", body.GetComponent<CapsuleCollider>());
            Frames(3);

            var neck = new GameObject("Neck").transform;
            neck.position = new Vector3(0.5f, 1.5f, 2f);
            warning.InstantiateCollision(neck, 0f);
            Frames(2);
            CapsuleCollider capsule = body.GetComponent<CapsuleCollider>();
            Assert.Equal(1.49f, capsule.height, 3);
            Assert.Equal(new Vector3(0.5f, 0.755f, 2f), body.transform.position);
            Assert.False(message.BodyMessagePanel.activeSelf);

            var part = new GameObject("Part", typeof(BoxCollider)).GetComponent<BoxCollider>();
            body.SendMessage("OnTriggerEnter", part);
            for (int i = 0; i < 3; i++)
            {
                body.SendMessage("OnTriggerStay", part);
                Frames(1);
            }
            Assert.True(message.BodyMessagePanel.activeSelf);
            Assert.False(message.HandMessagePanel.activeSelf);

            Frames(3);
            Assert.False(message.BodyMessagePanel.activeSelf);
        }
    }
}
