/*
 * Tests scaling and moving the selected part. The desktop gizmo and the scaling panel each end in
 * a command on ICommandManager's undo stack, which must serialize, undo and redo. The prefabs the
 * tools load are registered by name before the model loads. WireDesktopGizmo is assigned to
 * BeforeStart, so the gizmo's parts exist under DesktopMovementManager before the scene starts.
 * Each test loads the model, selects A or B through AssemblyTreeDesktop, drives the tool, then
 * checks the top of the undo stack and the part's transform.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Commands;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.DesktopMode;
using MellaRix.Tools.DesktopMovement;
using MellaRix.Tools.Scaling;
using MellaRix.Transformations;
using System.Linq;
using System.Reflection;
using MellaRix.UI;
using MellaRix.Utilities;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Tools
{
    /// <summary>Scaling and moving the selection, each ending in a command on the history.</summary>
    public class ScaleMoveToolTests : ToolSceneHost
    {
        /// <summary>
        /// This is shorthand for the command manager whose UndoStack, Undo and Redo the tests
        /// check.
        /// </summary>
        private static ICommandManager Commands => ICommandManager.Instance;

        /// <summary>
        /// Tests that scale or that must fail to scale call this before LoadModel.
        /// </summary>
        private static void RegisterScalingPrefabs()
        {
            // The two prefabs that ScalingTool instantiates from Resources (engine content, not written): each holds
            // its component on its root object, as the prefab would hold it.
            UnityEngine.StandIn.Player.RegisterPrefab("BoundsExtentsDisplay", () => new GameObject("BoundsExtentsDisplay", typeof(BoundsExtentsDisplay)));
            // The hover test registers this name again with a fuller prefab, and it relies on that
            // later registration being the one loaded.
            UnityEngine.StandIn.Player.RegisterPrefab("ScaleHandle", () => new GameObject("ScaleHandle", typeof(ScaleHandle)));
            // The box gizmo's prefab that GizmoManager loads.
            UnityEngine.StandIn.Player.RegisterPrefab("Prefabs/BoundingBox", () => new GameObject("BoundingBox", typeof(MellaRix.Gizmos.BoundingBox)));
        }

        /// <summary>
        /// The desktop gizmo's parts that the scene holds below DesktopMovementManager (scene content, not written):
        /// its transform mechanic asset, the displays, and one handle object per mode with an X, Y and Z handle.
        /// </summary>
        private static void WireDesktopGizmo()
        {
            // The readout prefab builds each of its six named parts as a child object through
            // Part.
            UnityEngine.StandIn.Player.RegisterPrefab("Display", () =>
            {
                // The prefab of the move/rotate readout: its texts and base plates.
                var display = new GameObject("Display").AddComponent<MovementDisplay>();
                display.RotationText = Part<TMPro.TextMeshPro>(display, "RotationText");
                display.MovementText = Part<TMPro.TextMeshPro>(display, "MovementText");
                display.BaseRotation = Part<MeshRenderer>(display, "BaseRotation");
                display.BaseMovementX = Part<MeshRenderer>(display, "BaseMovementX");
                display.BaseMovementY = Part<MeshRenderer>(display, "BaseMovementY");
                display.BaseMovementZ = Part<MeshRenderer>(display, "BaseMovementZ");
                return display.gameObject;
            });
            var manager = DesktopMovementManager.Instance;
            // The private transform mechanic is set by reflection to a fresh
            // StandardTransformation asset.
            typeof(DesktopMovementManager).GetField("_transformMechanic", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, ScriptableObject.CreateInstance<StandardTransformation>());
            // Each display part gets its own child object of the manager, named after its type.
            foreach (var part in new[] { typeof(AngleDisplay), typeof(MovementDisplayGizmo), typeof(SnappedAxisGizmoLine) })
            {
                new GameObject(part.Name, part).transform.SetParent(manager.transform, false);
            }
            foreach (var mode in new[] { ModifyType.Position, ModifyType.Rotation })
            {
                // There is one handle object for position and one for rotation, each named after
                // its mode.
                var handleObject = new GameObject(mode + "Handle");
                // The handle starts inactive; the drag test checks that EnablePositionMode
                // activates it.
                handleObject.SetActive(false);
                handleObject.transform.SetParent(manager.transform, false);
                var guides = new GameObject("AxisGuides", typeof(DesktopAxisGuide));
                guides.transform.SetParent(handleObject.transform, false);
                // Each axis handle gets a collider, a base renderer and a hover renderer on a
                // child. The drag test clicks the X handle through its Collider.
                foreach (var axis in new[] { HandleType.HandleX, HandleType.HandleY, HandleType.HandleZ })
                {
                    var handle = new GameObject(axis.ToString(), typeof(ModificationHandle));
                    handle.transform.SetParent(guides.transform, false);
                    var modification = handle.GetComponent<ModificationHandle>();
                    modification.Type = axis;
                    modification.Collider = handle.AddComponent<MeshCollider>();
                    modification.Base = handle.AddComponent<MeshRenderer>();
                    modification.Hover = new GameObject("Hover", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
                    modification.Hover.transform.SetParent(handle.transform, false);
                }
                // Type records the mode the object serves, which the tests read back through
                // manager.MovementObject.
                handleObject.AddComponent<MovementObject>().Type = mode;
            }
        }

        private static T Part<T>(Component parent, string name) where T : Component
        {
            var part = new GameObject(name).AddComponent<T>();
            // With worldPositionStays set to false, the part keeps a zero local position under its
            // parent.
            part.transform.SetParent(parent.transform, false);
            return part;
        }

        [Fact]
        public void TheDesktopGizmoDragsTheSelectionIntoAMovementCommand()
        {
            // Assigned before LoadModel so that the gizmo's parts are in place before the scene
            // starts.
            BeforeStart = WireDesktopGizmo;
            LoadModel();
            AssemblyTreeDesktop.Instance.Select(A);
            var manager = DesktopMovementManager.Instance;
            Vector3 start = A.transform.localPosition;

            manager.EnablePositionMode(true);
            MovementObject handle = manager.MovementObject;
            Assert.Equal(ModifyType.Position, handle.Type);
            Assert.True(handle.gameObject.activeSelf);
            // The position handle appears at the centre of the selection's bounds.
            Assert.Equal(manager.SelectionBounds.center, handle.transform.position);

            // A click on the handle's X axis begins the drag, which moves the handle (here by 0.5 m) until the
            // mouse button is let go.
            var xAxis = handle.GetComponentsInChildren<ModificationHandle>(true).First(h => h.Type == HandleType.HandleX);
            // The click arrives as a raycast hit on the X handle's collider, which is what starts
            // the drag.
            DesktopInputManager.Instance.OnObjectSelect(new List<RaycastHit> { new RaycastHit { collider = xAxis.Collider } });
            Assert.True(manager.ProcessRunning);
            // The handle is moved directly; finishing the drag turns that 0.5 m offset into a
            // command.
            handle.transform.position += new Vector3(0.5f, 0f, 0f);
            manager.DesktopMovementBehaviour.FinishModificationProcess();

            var command = Assert.IsType<MovementCommand>(Commands.UndoStack.Peek());
            Assert.Equal(new List<int> { A.AssemblyID }, command.MovedObjects);
            Vector3 moved = A.transform.localPosition;
            // A moves by the same 0.5 along x, checked to 4 decimal places.
            Assert.Equal(start.x + 0.5f, moved.x, 4);
            // After a serialize and deserialize round trip, the moved IDs and both transforms must
            // still match.
            var sent = Assert.IsType<MovementCommand>(Command.Deserialize(command.Serialize()));
            Assert.Equal(command.MovedObjects, sent.MovedObjects);
            Assert.Equal(command.NewTransforms[0].position, sent.NewTransforms[0].position);
            Assert.Equal(command.OriginalTransforms[0].position, sent.OriginalTransforms[0].position);

            // Undo must restore the exact start position, and Redo the moved one.
            Commands.Undo();
            Assert.Equal(start, A.transform.localPosition);
            Commands.Redo();
            Assert.Equal(moved, A.transform.localPosition);

            // The rotation mode swaps the handle.
            manager.EnableRotationMode(true);
            Assert.Equal(ModifyType.Rotation, manager.MovementObject.Type);
            Assert.False(handle.gameObject.activeSelf);
            // Turning rotation mode off leaves no movement object at all.
            manager.EnableRotationMode(false);
            Assert.Null(manager.MovementObject);
        }

        [Fact]
        public void TheScalingPanelsSizeEndsInAScalingCommandThatUndoes()
        {
            RegisterScalingPrefabs();
            LoadModel();
            AssemblyTreeDesktop.Instance.Select(A);
            Vector3 before = A.transform.localScale;

            ScalingManager.Instance.ScalingToolActive();
            ScalingTool tool = ScalingManager.Instance.GetScalingTool();
            // The tool is active only because A was selected before it was switched on.
            Assert.True(tool.IsActive);
            // The panel: the up axis chosen, then its size typed in (mm).
            tool.AddDirection(Direction.UP);
            // The size read back must be positive so that doubling it changes the part.
            float size = tool.GetScalingValue(true, false, false);
            Assert.True(size > 0, "size " + size);
            // Typing twice the size doubles A's y scale, for example 1 to 2, which is checked
            // below to 3 decimals.
            tool.OnValueChanged(size * 2, false, true, false, false);
            // Switching the tool off is what pushes the ScalingCommand.
            ScalingManager.Instance.ScalingToolDeactive();

            var command = Assert.IsType<ScalingCommand>(Commands.UndoStack.Peek());
            Vector3 scaled = A.transform.localScale;
            Assert.Equal(before.y * 2, scaled.y, 3);
            var sent = Assert.IsType<ScalingCommand>(Command.Deserialize(command.Serialize()));
            // For scaling, MovedObjects is a single ID rather than a list.
            Assert.Equal(A.AssemblyID, sent.MovedObjects);
            Assert.Equal(command.NewTransforms.scale, sent.NewTransforms.scale);

            Commands.Undo();
            Assert.Equal(before, A.transform.localScale);
            Commands.Redo();
            Assert.Equal(scaled, A.transform.localScale);
        }
    
        [Fact]
        public void ASelectionMadeWhileScalingMovesTheToolToThatPart()
        {
            RegisterScalingPrefabs();
            LoadModel();
            AssemblyTreeDesktop.Instance.Select(A);
            ScalingManager.Instance.ScalingToolActive();
            ScalingTool tool = ScalingManager.Instance.GetScalingTool();
            Vector3 before = B.transform.localScale;

            // B is selected in place of A while the tool is on: the panel's size goes to B.
            AssemblyTreeDesktop.Instance.Select(B);
            tool.AddDirection(Direction.UP);
            tool.OnValueChanged(tool.GetScalingValue(true, false, false) * 2, false, true, false, false);
            ScalingManager.Instance.ScalingToolDeactive();

            var command = Assert.IsType<ScalingCommand>(Commands.UndoStack.Peek());
            // The command names B, and B's y scale is doubled.
            Assert.Equal(B.AssemblyID, command.MovedObjects);
            Assert.Equal(before.y * 2, B.transform.localScale.y, 3);
        }

        [Fact]
        public void HoveringTheUpHandleOfATurnedAndStretchedPartPutsTheSidePlaneOnItsUpFace()
        {
            RegisterScalingPrefabs();
            // The handle prefab with its up handle as the prefab holds it: the hover with its head, cylinder,
            // collider and side plane.
            UnityEngine.StandIn.Player.RegisterPrefab("ScaleHandle", () =>
            {
                // This replaces the simpler ScaleHandle registered just above, giving it an up
                // handle with a hover whose head, cylinder, collider and side plane are all set.
                var handles = new GameObject("ScaleHandle", typeof(ScaleHandle));
                var up = new GameObject("UpHandle", typeof(ScaleAxisHandle), typeof(Leap.Unity.Interaction.InteractionBehaviour), typeof(AxisHandleHover));
                up.transform.SetParent(handles.transform, false);
                up.GetComponent<ScaleAxisHandle>().Direction = Direction.UP;
                var hover = up.GetComponent<AxisHandleHover>();
                hover.MeshRenderer = Part<MeshRenderer>(hover, "Head");
                hover.MeshRenderer.sharedMaterial = new Material(Shader.Find("Standard"));
                hover.Cylinder = Part<MeshRenderer>(hover, "Cylinder");
                hover.Collider = Part<BoxCollider>(hover, "Collider");
                hover.SidePlane = Part<MeshRenderer>(hover, "SidePlane").gameObject;
                return handles;
            });
            LoadModel();
            // The part is turned 90 degrees about z and stretched to 2, 3, 1, so its up face in
            // world space is not simply above its centre.
            A.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            A.transform.localScale = new Vector3(2f, 3f, 1f);
            AssemblyTreeDesktop.Instance.Select(A);
            ScalingManager.Instance.ScalingToolActive();
            var hover = ScalingManager.Instance.GetScalingTool().ScaleHandle.GetComponentInChildren<AxisHandleHover>();
            // The up face as the part stands when the handle places its plane (the frame's end sets the part back to
            // the pose of its network dummy).
            Bounds bounds = hover.ScaleAxisHandle.OrientedBounds.Bounds;
            // The face is the bounds centre moved up by the y extent in the part's local space,
            // then transformed into world space.
            Vector3 face = A.transform.TransformPoint(bounds.center + new Vector3(0f, bounds.extents.y, 0f));

            // Hovering is simulated as a ray entering the hover's collider, and one frame is left
            // for the plane to be placed.
            DesktopInputManager.Instance.OnObjectEnter(new RaycastHit { collider = hover.Collider });
            Frames(1);

            Assert.True(hover.SidePlane.activeSelf);
            // Each world coordinate of the side plane must match the face to 4 decimal places.
            Assert.Equal(face.x, hover.SidePlane.transform.position.x, 4);
            Assert.Equal(face.y, hover.SidePlane.transform.position.y, 4);
            Assert.Equal(face.z, hover.SidePlane.transform.position.z, 4);
        }

        [Fact]
        public void WithNothingSelectedNeitherScalingNorTheGizmoStarts()
        {
            RegisterScalingPrefabs();
            BeforeStart = WireDesktopGizmo;
            LoadModel();

            ScalingManager.Instance.ScalingToolActive();
            // With nothing selected, switching scaling on leaves the tool inactive.
            Assert.False(ScalingManager.Instance.GetScalingTool().IsActive);
            DesktopMovementManager.Instance.EnablePositionMode(true);
            // EnablePositionMode likewise shows no handle without a selection.
            Assert.Null(DesktopMovementManager.Instance.MovementObject);

            // A part that is deleted (hidden) but still selected cannot be scaled either.
            AssemblyTreeDesktop.Instance.Select(A);
            // A stays selected, but its object is inactive.
            A.gameObject.SetActive(false);
            Assert.False(ScalingManager.Instance.CanScale());
            // Neither tool may push any command in this test.
            Assert.Empty(Commands.UndoStack);
        }
    }
}
