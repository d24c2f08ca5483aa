using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Commands;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.Tools.Scaling;
using MellaRix.UI;
using MellaRix.Utilities;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Tools
{
    /// <summary>Scaling and moving the selection, each ending in a command on the history.</summary>
    public class ScaleMoveToolTests : ToolSceneHost
    {
        private static ICommandManager Commands => ICommandManager.Instance;

        private static void RegisterScalingPrefabs()
        {
            // The two prefabs that ScalingTool instantiates from Resources (engine content, not written): each holds
            // its component on its root object, as the prefab would hold it.
            UnityEngine.StandIn.Player.RegisterPrefab("BoundsExtentsDisplay", () => new GameObject("BoundsExtentsDisplay", typeof(BoundsExtentsDisplay)));
            UnityEngine.StandIn.Player.RegisterPrefab("ScaleHandle", () => new GameObject("ScaleHandle", typeof(ScaleHandle)));
            // The box gizmo's prefab that GizmoManager loads.
            UnityEngine.StandIn.Player.RegisterPrefab("Prefabs/BoundingBox", () => new GameObject("BoundingBox", typeof(MellaRix.Gizmos.BoundingBox)));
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
            Assert.True(tool.IsActive);
            // The panel: the up axis chosen, then its size typed in (mm).
            tool.AddDirection(Direction.UP);
            float size = tool.GetScalingValue(true, false, false);
            Assert.True(size > 0, "size " + size);
            tool.OnValueChanged(size * 2, false, true, false, false);
            ScalingManager.Instance.ScalingToolDeactive();

            var command = Assert.IsType<ScalingCommand>(Commands.UndoStack.Peek());
            Vector3 scaled = A.transform.localScale;
            Assert.Equal(before.y * 2, scaled.y, 3);
            var sent = Assert.IsType<ScalingCommand>(Command.Deserialize(command.Serialize()));
            Assert.Equal(A.AssemblyID, sent.MovedObjects);
            Assert.Equal(command.NewTransforms.scale, sent.NewTransforms.scale);

            Commands.Undo();
            Assert.Equal(before, A.transform.localScale);
            Commands.Redo();
            Assert.Equal(scaled, A.transform.localScale);
        }
    }
}
