/*
 * Runs the delete, duplicate and group tools on a selection in the loaded model. Each test checks
 * Root's visible children, takes the command on top of the undo stack through a
 * Serialize/Deserialize round trip, then drives Undo and Redo through the shared ICommandManager.
 * A last test shows that an empty selection pushes no command and that undo or redo with no
 * history changes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.Tools.Duplicate;
using MellaRix.UI;
using Xunit;

namespace MellaRix.Tests.Tools
{
    /// <summary>
    /// Delete, duplicate and group on the selection, each through the CommandManager: undo, redo and the protobuf
    /// bytes that the co-op sends.
    /// </summary>
    public class CommandToolTests : ToolSceneHost
    {
        private static ICommandManager Commands => ICommandManager.Instance;

        /// <summary>
        /// Only active children that carry a ComponentScript are listed, in transform order, so a
        /// hidden (deleted) part drops out and non-component children are ignored.
        /// </summary>
        private static string[] Children(ComponentScript parent) =>
            parent.transform.Cast<UnityEngine.Transform>().Where(t => t.gameObject.activeSelf && t.GetComponent<ComponentScript>() != null)
                .Select(t => t.name).ToArray();

        /// <summary>The command on top of the history, written as the co-op sends it and read back.</summary>
        private static T SentAndReadBack<T>() where T : Command
        {
            var command = Commands.UndoStack.Peek();
            // IsType fails unless the deserialized bytes yield exactly a T, so the round trip
            // checks both the type and, through the returned object, the sent fields.
            return Assert.IsType<T>(Command.Deserialize(command.Serialize()));
        }

        [Fact]
        public void DeleteHidesTheSelectionAndUndoRedoFollow()
        {
            LoadModel();
            AssemblyTreeDesktop.Instance.Select(A);

            DeleteComponentManager.Instance.DeleteComponents();
            Assert.Equal(new[] { "B" }, Children(Root));
            Assert.Equal(new List<int> { A.AssemblyID }, SentAndReadBack<DeleteComponentCommand>().Targets);

            Commands.Undo();
            Assert.Equal(new[] { "A", "B" }, Children(Root));
            Commands.Redo();
            Assert.Equal(new[] { "B" }, Children(Root));
            // After the undo and redo, the delete is again the only history entry and nothing is
            // left to redo.
            Assert.Single(Commands.UndoStack);
            Assert.Empty(Commands.RedoStack);
        }

        [Fact]
        public void DuplicateAddsANumberedCopyAndSelectsIt()
        {
            LoadModel();
            AssemblyTreeDesktop.Instance.Select(A);

            DuplicateManager.Instance.Duplicate();
            // The copy is appended after B as Root's last child and becomes the whole selection,
            // so the second Duplicate below copies "A Copy-1".
            Assert.Equal(new[] { "A", "B", "A Copy-1" }, Children(Root));
            Assert.Equal(new[] { "A Copy-1" }, SelectionManager.Instance.SelectedObjects.Select(c => c.name));
            var sent = SentAndReadBack<DuplicateCommand>();
            Assert.Equal(new List<int> { A.AssemblyID }, sent.SelectedObjects);

            // A copy of the copy counts on from the copies of A.
            DuplicateManager.Instance.Duplicate();
            Assert.Equal(new[] { "A", "B", "A Copy-1", "A Copy-2" }, Children(Root));

            Commands.Undo();
            // The undo of a duplicate is asserted only after one frame has run.
            Frames(1);
            Assert.Equal(new[] { "A", "B", "A Copy-1" }, Children(Root));
        }

        [Fact]
        public void GroupPutsTheSelectionIntoOneSelectedGroup()
        {
            LoadModel();
            AssemblyTreeDesktop.Instance.Select(A);
            AssemblyTreeDesktop.Instance.Select(B, true);

            GroupComponentsManager.Instance.GroupComponents();
            var group = SelectionManager.Instance.First();
            Assert.Single(SelectionManager.Instance.SelectedObjects);
            // Root's only visible component child is now the group, so A and B moved below it.
            Assert.Equal(new[] { group.name }, Children(Root));
            // Targets follow the selection order, A then B.
            Assert.Equal(new List<int> { A.AssemblyID, B.AssemblyID }, SentAndReadBack<GroupComponentsCommand>().Targets);

            Commands.Undo();
            Frames(1);
            Assert.Equal(new[] { "A", "B" }, Children(Root));
            // Undoing the group restores A and B under Root and leaves the selection empty.
            Assert.True(SelectionManager.Instance.NothingSelected);
        }

        [Fact]
        public void WithNothingSelectedTheToolsMakeNoCommandAndUndoOfNoHistoryDoesNothing()
        {
            LoadModel();
            // With nothing selected, none of the three calls pushes a command.
            DeleteComponentManager.Instance.DeleteComponents();
            DuplicateManager.Instance.Duplicate();
            GroupComponentsManager.Instance.GroupComponents();
            Assert.Empty(Commands.UndoStack);

            // Undo and Redo on empty stacks leave both stacks empty and the model unchanged.
            Commands.Undo();
            Commands.Redo();
            Assert.Empty(Commands.UndoStack);
            Assert.Empty(Commands.RedoStack);
            Assert.Equal(new[] { "A", "B" }, Children(Root));
        }
    }
}
