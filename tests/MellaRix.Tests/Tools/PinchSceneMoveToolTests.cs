using System.Collections.Generic;
using System.Reflection;
using CAD2VR.UnityExport;
using MellaRix.Commands;
using MellaRix.Networking;
using MellaRix.Tools.PinchMovement;
using MellaRix.Tools.SceneMovement;
using MellaRix.Transformations;
using MellaRix.UI;
using Photon.Pun;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Tools
{
    /// <summary>
    /// Pinch-move and move all. No hand is tracked here: the test delivers what the device's pinch delivers to each
    /// hand's PinchDetectorNetwork (its pinch start/end, as the RPC that the owner's pinch sends, and the hand's
    /// position as its transform).
    /// </summary>
    public class PinchSceneMoveToolTests : ToolSceneHost
    {
        private static ICommandManager Commands => ICommandManager.Instance;

        private PinchDetectorNetwork _right;

        /// <summary>
        /// The session that the tools' networked objects live in (the app's offline room, as CoopHost enters it): the
        /// user prefab's User is spawned and registered as the local user; its movement state is the one the tools use.
        /// </summary>
        private MovementState EnterRoomAsLocalUser()
        {
            UserPrefab.Register();
            UserPrefab.Wire();
            NetworkManager.Instance.EnterOfflineRoom();
            Frames(1);
            MovementState state = NetworkUserManager.Instance.LocalUser.MovementState;
            CustomPinchDetector detector = state.GetComponent<CustomPinchDetector>();
            _right = detector.RightPinchDetector;
            // The hands' own Update follows the tracked hand (none here); the test moves the transform instead.
            detector.LeftPinchDetector.enabled = false;
            detector.RightPinchDetector.enabled = false;
            return state;
        }

        /// <summary>The pinch's start or end as the owner's pinch detector sends it (RPC to all, applied locally).</summary>
        private void Pinch(bool start, Vector3 position)
        {
            typeof(PinchDetectorNetwork).GetMethod(start ? "PinchStartPinchingLocal" : "PinchEndPinchingLocal", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(_right, new object[] { Leap.Unity.Chirality.Right, position });
        }

        /// <summary>Holds the pinch while the hand moves to the given position, for a few frames.</summary>
        private void Hold(Vector3 position)
        {
            _right.transform.position = position;
            Frames(2);
        }

        private void RegisterPinchTool()
        {
            // The pinch-move tool's prefab that PinchMovementManager spawns through NetworkManager (engine content):
            // the tool with its PhotonView, its transform mechanic asset and its three gizmos.
            UnityEngine.StandIn.Player.RegisterPrefab("PinchMovementTool", () =>
            {
                var prefab = new GameObject("PinchMovementTool");
                prefab.SetActive(false);
                prefab.AddComponent<PhotonView>();
                var tool = prefab.AddComponent<PinchMovementTool>();
                typeof(PinchMovementTool).GetField("_transformMechanic", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(tool, ScriptableObject.CreateInstance<StandardTransformation>());
                var material = new Material((Shader)null);
                var display = new GameObject("Display");
                display.SetActive(false);
                var texts = display.AddComponent<PinchMovementDisplay>();
                texts.RotationText = Gizmo<TMPro.TextMeshPro>(display);
                texts.MovementText = Gizmo<TMPro.TextMeshPro>(display);
                tool.RotationGizmo = Gizmo<PinchAngleDisplay>(prefab);
                tool.MovementDisplay = Gizmo<PinchMovementDisplayGizmo>(prefab);
                tool.MovementDisplay.DisplayPrefab = display;
                tool.MovementDisplay.AxisXMaterial = tool.MovementDisplay.AxisYMaterial = tool.MovementDisplay.AxisZMaterial = material;
                tool.SnappedAxisGizmo = Gizmo<PinchSnappedAxisGizmoLine>(prefab);
                tool.SnappedAxisGizmo.AxisXMaterial = tool.SnappedAxisGizmo.AxisYMaterial = tool.SnappedAxisGizmo.AxisZMaterial = material;
                prefab.SetActive(true);
                return prefab;
            });
            BeforeStart = () => PinchMovementManager.Instance.PinchMovementToolPrefab = new GameObject("PinchMovementTool");
        }

        [Fact]
        public void APinchMovesTheSelectionIntoAMovementCommandThatUndoes()
        {
            RegisterPinchTool();
            LoadModel();
            MovementState state = EnterRoomAsLocalUser();
            AssemblyTreeDesktop.Instance.Select(A);
            Vector3 start = A.transform.position;

            PinchMovementManager.Instance.Active = true;
            Frames(2);
            Assert.True(PinchMovementManager.Instance.Active);
            Assert.True(state.Enabled);
            Assert.Equal(new[] { A }, state.TargetComponent);

            // One hand pinches at the origin and moves 0.1 m along x; the move is doubled (speed factor 2).
            Pinch(true, Vector3.zero);
            Hold(new Vector3(0.1f, 0f, 0f));
            Pinch(false, new Vector3(0.1f, 0f, 0f));
            Frames(2);

            var command = Assert.IsType<MovementCommand>(Commands.UndoStack.Peek());
            Assert.Equal(new List<int> { A.AssemblyID }, command.MovedObjects);
            Vector3 moved = A.transform.position;
            Assert.Equal(start.x + 0.2f, moved.x, 3);
            Assert.Equal(start.y, moved.y, 3);

            Commands.Undo();
            Frames(2);
            Assert.Equal(start.x, A.transform.position.x, 4);
            Commands.Redo();
            Frames(2);
            Assert.Equal(moved.x, A.transform.position.x, 4);
        }

        [Fact]
        public void WithNothingSelectedAPinchMovesNothing()
        {
            RegisterPinchTool();
            LoadModel();
            MovementState state = EnterRoomAsLocalUser();
            Vector3 start = A.transform.position;

            PinchMovementManager.Instance.Active = true;
            Frames(2);
            Assert.False(state.Enabled);
            Pinch(true, Vector3.zero);
            Hold(new Vector3(0.1f, 0f, 0f));
            Pinch(false, new Vector3(0.1f, 0f, 0f));
            Frames(2);

            Assert.Equal(start, A.transform.position);
            Assert.Empty(Commands.UndoStack);
        }

        [Fact]
        public void MoveAllMovesTheWholeSceneAndStoresItsPlacement()
        {
            // The scene movement tool's prefab that SceneMovementManager spawns through NetworkManager (engine
            // content), and the gizmo prefabs that GizmoManager loads: each holds its component on its root object.
            UnityEngine.StandIn.Player.RegisterPrefab("SceneMovementTool", () => new GameObject("SceneMovementTool",
                typeof(PhotonView), typeof(DisablePhotonViewUntilAfterImport), typeof(NetworkRTSGizmoController), typeof(SceneMovementTool)));
            UnityEngine.StandIn.Player.RegisterPrefab("Prefabs/PreviewObject", () => new GameObject("PreviewObject", typeof(MellaRix.Gizmos.Preview)));
            UnityEngine.StandIn.Player.RegisterPrefab("Prefabs/BoundingBox", () => new GameObject("BoundingBox", typeof(MellaRix.Gizmos.BoundingBox)));
            UnityEngine.StandIn.Player.RegisterPrefab("Prefabs/RotationGizmo", () => new GameObject("RotationGizmo", typeof(MellaRix.Gizmos.RotationGizmo)));
            BeforeStart = () => SceneMovementManager.Instance.ToolPrefabs = new GameObject("SceneMovementTool");
            LoadModel();
            MovementState state = EnterRoomAsLocalUser();
            var tree = (CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript)UnityObjectManager.Instance.SceneRoot.Assemblies[0];
            Vector3 start = tree.transform.position, a = A.transform.position, b = B.transform.position;
            bool? moving = null;
            SceneMovementManager.Instance.OnSceneMovement += x => moving = x;

            SceneMovementManager.Instance.ActiveSceneMovementTool();
            Frames(2);
            Assert.True(SceneMovementManager.Instance.SceneMovementTool.IsActive);
            Assert.True(moving);
            Assert.Equal(new[] { tree }, state.TargetComponent);

            // One hand pinches and moves 0.1 m along z; the whole scene follows, doubled (speed factor 2).
            Pinch(true, Vector3.zero);
            Hold(new Vector3(0f, 0f, 0.1f));
            Pinch(false, new Vector3(0f, 0f, 0.1f));
            Frames(2);

            Assert.Equal(start.z + 0.2f, tree.transform.position.z, 3);
            Assert.Equal(a.z + 0.2f, A.transform.position.z, 3);
            Assert.Equal(b.z + 0.2f, B.transform.position.z, 3);
            Assert.Equal(b.x - a.x, B.transform.position.x - A.transform.position.x, 4);
            // The placement is stored in the assembly data (saved with the scene).
            Assert.True(tree.UserChanges?.Transformation != null);

            SceneMovementManager.Instance.DeactiveSceneMovementTool();
            Frames(2);
            Assert.False(SceneMovementManager.Instance.SceneMovementTool.IsActive);
            Assert.False(moving);
            Assert.False(state.Enabled);
        }

        private static T Gizmo<T>(GameObject tool) where T : Component
        {
            var gizmo = new GameObject(typeof(T).Name);
            gizmo.transform.SetParent(tool.transform, false);
            return gizmo.AddComponent<T>();
        }
    }
}
