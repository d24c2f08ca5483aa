/*
 * Applies the colour, visibility, isolation and reset tools to the current selection of the
 * two-box model, then walks their commands back and forth through ICommandManager's undo and redo.
 * Colour is read from the first shared material of a component's first mesh renderer, and
 * annotations from the component itself. This way both the drawn colour and the stored state are
 * checked. The last test shows that, with nothing selected, every tool leaves the model and both
 * command stacks unchanged.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;
using MellaRix.Tools.ColorAnnotation;
using MellaRix.Tools.Isolated;
using MellaRix.Tools.Reset;
using MellaRix.Tools.VisibleTool;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    /// <summary>Colour, show/hide, isolate and reset on the selection, each undone through the command manager.</summary>
    public class SelectionCommandTests : ToolScene
    {
        /// <summary>
        /// Unity's Color.yellow is not pure (1, 1, 0), so the expected yellow is built here to
        /// match what SetColorYellow is asserted to give.
        /// </summary>
        private static readonly Color Yellow = new Color(1f, 1f, 0f);

        /// <summary>
        /// The true argument includes inactive children, so a hidden part still has a colour to
        /// read.
        /// </summary>
        private static Color ColorOf(ComponentScript c) => c.GetComponentInChildren<MeshRenderer>(true).sharedMaterials[0].color;

        [Fact]
        public void ColourAndColourResetPaintTheSelectionAndUndo()
        {
            LoadModel();
            Color original = ColorOf(A);
            SelectionManager.Instance.SelectObject(A);

            ColorAnnotationToolManager.Instance.SetColorRed();
            Assert.Equal(Color.red, ColorOf(A));
            // The annotation is stored as RGBA components from 0 to 255.
            Assert.Equal(new[] { 255, 0, 0, 255 }, A.GetColorAnnotation());
            // B is not selected, so it keeps its colour.
            Assert.Equal(original, ColorOf(B));

            ColorAnnotationToolManager.Instance.ResetColor();
            Assert.Equal(original, ColorOf(A));
            Assert.False(A.HasColorAnnotation());

            // The first undo brings back the red that the reset removed, and the second brings
            // back the colour from before SetColorRed; redo then applies the red again.
            ICommandManager.Instance.Undo();
            Frames(1);
            Assert.Equal(Color.red, ColorOf(A));
            ICommandManager.Instance.Undo();
            Frames(1);
            Assert.Equal(original, ColorOf(A));
            Assert.False(A.HasColorAnnotation());
            ICommandManager.Instance.Redo();
            Frames(1);
            Assert.Equal(Color.red, ColorOf(A));
        }
    
        [Fact]
        public void AColourResetUnderAColouredParentTakesTheParentsColour()
        {
            LoadModel();
            Color original = ColorOf(A);
            // Root and its child A selected together: only the top one is annotated, the child is painted with it.
            SelectionManager.Instance.SelectObject(Root);
            SelectionManager.Instance.SelectObject(A);
            ColorAnnotationToolManager.Instance.SetColorYellow();
            Assert.True(Root.HasColorAnnotation());
            Assert.False(A.HasColorAnnotation());
            // B is never selected, yet it turns yellow: it gets the colour through Root.
            Assert.Equal(Yellow, ColorOf(B));

            SelectionManager.Instance.ClearSelection();
            SelectionManager.Instance.SelectObject(A);
            // A gets its own blue, which the reset then removes again.
            ColorAnnotationToolManager.Instance.SetColorBlue();
            ColorAnnotationToolManager.Instance.ResetColor();
            // After the reset, A falls back to Root's yellow, not to its original colour.
            Assert.Equal(Yellow, ColorOf(A));
            Assert.False(A.HasColorAnnotation());

            SelectionManager.Instance.ClearSelection();
            SelectionManager.Instance.SelectObject(Root);
            // Resetting Root clears the inherited colour from both children.
            ColorAnnotationToolManager.Instance.ResetColor();
            Assert.Equal(original, ColorOf(A));
            Assert.Equal(original, ColorOf(B));
        }

        [Fact]
        public void HideShowAndResetChangeTheSelectionAndUndo()
        {
            LoadModel();
            SelectionManager.Instance.SelectObject(A);

            // Hide deactivates the component's GameObject and clears its enabled flag, and leaves
            // B alone.
            VisibleToolManager.Instance.Hide();
            Assert.False(A.gameObject.activeSelf);
            Assert.False(A.GetEnabled());
            Assert.True(B.gameObject.activeSelf);
            ICommandManager.Instance.Undo();
            Assert.True(A.gameObject.activeSelf);
            ICommandManager.Instance.Redo();
            Assert.False(A.gameObject.activeSelf);

            // Reset shows the hidden part again (and takes back its colour); undo hides it again.
            ColorAnnotationToolManager.Instance.SetColorBlue();
            ResetToolManager.Instance.ResetActive();
            Assert.True(A.gameObject.activeSelf);
            Assert.True(A.GetEnabled());
            Assert.False(A.HasColorAnnotation());
            // One undo restores both the hidden state and the blue annotation.
            ICommandManager.Instance.Undo();
            Assert.False(A.gameObject.activeSelf);
            Assert.True(A.HasColorAnnotation());

            VisibleToolManager.Instance.Show();
            Assert.True(A.gameObject.activeSelf);
        }

        [Fact]
        public void IsolateKeepsTheSelectionAloneAndUndoLiftsIt()
        {
            LoadModel();
            SelectionManager.Instance.SelectObject(A);

            // Isolation moves A's mesh object onto the Isolate layer, and B's mesh stays off it.
            IsolatedManager.Instance.ActiveIsolatedTool();
            Assert.Equal(new[] { A }, IsolatedManager.Instance.IsolatedComponents);
            Assert.Equal(LayerMask.NameToLayer("Isolate"), A.GetComponentInChildren<MeshRenderer>(true).gameObject.layer);
            Assert.NotEqual(LayerMask.NameToLayer("Isolate"), B.GetComponentInChildren<MeshRenderer>(true).gameObject.layer);

            ICommandManager.Instance.Undo();
            Assert.Empty(IsolatedManager.Instance.IsolatedComponents);
            Assert.False(IsolatedManager.Instance.IsThereIsolation);
        }

        [Fact]
        public void WithNothingSelectedTheToolsChangeNothingAndUndoIsEmpty()
        {
            LoadModel();
            Color original = ColorOf(A);

            // Undo and redo run first on empty stacks and must not throw.
            ICommandManager.Instance.Undo();
            ICommandManager.Instance.Redo();
            ColorAnnotationToolManager.Instance.SetColorGreen();
            ColorAnnotationToolManager.Instance.ResetColor();
            VisibleToolManager.Instance.Hide();
            IsolatedManager.Instance.ActiveIsolatedTool();
            ResetToolManager.Instance.ResetActive();

            // Every tool was called with an empty selection; none pushed a command, so both stacks
            // stay empty.
            Assert.Empty(ICommandManager.Instance.UndoStack);
            Assert.Empty(ICommandManager.Instance.RedoStack);
            Assert.Equal(original, ColorOf(A));
            Assert.True(A.gameObject.activeSelf);
            Assert.False(IsolatedManager.Instance.IsThereIsolation);
        }
    }
}
