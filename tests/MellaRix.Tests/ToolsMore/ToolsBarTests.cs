using System;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.UI;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    /// <summary>The desktop toolbar under a work licence, driven by clicks on its entries as a user drives it.</summary>
    public class ToolsBarTests : ToolScene
    {
        private static string[] Children(ComponentScript parent) =>
            parent.transform.Cast<UnityEngine.Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();

        /// <summary>The commands on the history, oldest first.</summary>
        private static Type[] Commands() => ICommandManager.Instance.UndoStack.Reverse().Select(c => c.GetType()).ToArray();

        /// <summary>
        /// Each tool changes the selection, and a selection change switches the entry that is on off again; a click
        /// runs its tool once, and the off state runs none.
        /// </summary>
        [Fact]
        public void EachClickOfAWorkToolRunsItOnce()
        {
            LoadModel();
            GrantPro();
            UIWidgets.ButtonAdvanced[] bar = OpenToolsBar(ToolBarButton.Duplicate, ToolBarButton.Groupirung, ToolBarButton.Delete);

            SelectionManager.Instance.SelectObject(A);
            bar[0].onClick.Invoke();
            Assert.Equal(new[] { "A", "B", "A Copy-1" }, Children(Root));
            Assert.Equal(new[] { typeof(DuplicateCommand) }, Commands());

            SelectionManager.Instance.ClearSelection();
            SelectionManager.Instance.SelectObject(A);
            SelectionManager.Instance.SelectObject(B);
            bar[1].onClick.Invoke();
            string group = SelectionManager.Instance.First().name;
            Assert.Equal(new[] { "A Copy-1", group }, Children(Root));
            Assert.Equal(new[] { typeof(DuplicateCommand), typeof(GroupComponentsCommand) }, Commands());

            bar[2].onClick.Invoke();
            bar[2].onClick.Invoke();
            Assert.Equal(new[] { "A Copy-1" }, Children(Root));
            Assert.Equal(new[] { typeof(DuplicateCommand), typeof(GroupComponentsCommand), typeof(DeleteComponentCommand) }, Commands());
        }
    }
}
