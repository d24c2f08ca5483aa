using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.DesktopMode;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.Tools.Selection;
using MellaRix.Tools.SelectionTool;
using MellaRix.UI;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Tools
{
    /// <summary>Selection on the desktop (a click on a part, the assembly tree) into the SelectionManager.</summary>
    public class SelectionToolTests : ToolSceneHost
    {
        private static string[] Selected() => SelectionManager.Instance.SelectedObjects.Select(c => c.name).ToArray();

        /// <summary>A left click on a part, as DesktopInputManager reports it with the hits of its ray.</summary>
        private static void Click(ComponentScript component)
        {
            var hit = new RaycastHit { collider = component.GetComponentInChildren<Collider>(true) };
            Assert.NotNull(hit.collider);
            DesktopInputManager.Instance.OnObjectSelect(new List<RaycastHit> { hit });
        }

        [Fact]
        public void ADesktopClickSelectsThePartThroughTheAssemblyTree()
        {
            // The desktop click mode that the scene holds below DesktopSelectionManager (scene content, not written).
            BeforeStart = () =>
            {
                var mode = new GameObject("DesktopSelection");
                mode.transform.SetParent(DesktopSelectionManager.Instance.transform, false);
                mode.AddComponent<DesktopSelection>().SelectionType = SelectionType.Selection;
            };
            LoadModel();
            // The selection mode that the tools switch to (as the co-op or the tool bar hands it on).
            SelectionToolManager.Instance.Synchronize(SelectionType.Selection);
            Assert.Equal(SelectionType.Selection, SelectionToolManager.Instance.CurrentSelectionType);

            Click(A);
            Assert.Equal(new[] { "A" }, Selected());
            Click(B);
            Assert.Equal(new[] { "B" }, Selected());
            Click(B);
            Assert.Empty(Selected());
        }

        [Fact]
        public void TheAssemblyTreeSelectsSeveralPartsAndClearingEmptiesBoth()
        {
            LoadModel();
            var tree = AssemblyTreeDesktop.Instance;

            Assert.True(tree.Select(A));
            Assert.True(tree.Select(B, true));
            Assert.Equal(new[] { "A", "B" }, Selected());
            Assert.False(tree.Select(B, true));
            Assert.True(tree.Deselect(A));
            Assert.Equal(new[] { "B" }, Selected());
            Assert.True(tree.Select(A, true));
            Assert.True(tree.Select(Root, true));
            // A command acts on each selected subtree once: A and B lie below the selected Root.
            Assert.Equal(new List<int> { Root.AssemblyID }, SelectionManager.Instance.TopSelectedObjectsID);

            SelectionManager.Instance.ClearAllSelections(true);
            Assert.True(SelectionManager.Instance.NothingSelected);
        }
    }
}
