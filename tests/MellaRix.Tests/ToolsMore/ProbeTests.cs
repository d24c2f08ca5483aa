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
        private static Color ColorOf(ComponentScript c) => c.GetComponentInChildren<MeshRenderer>(true).sharedMaterials[0].color;

        [Fact]
        public void ColourAndColourResetPaintTheSelectionAndUndo()
        {
            LoadModel();
            Color original = ColorOf(A);
            SelectionManager.Instance.SelectObject(A);

            ColorAnnotationToolManager.Instance.SetColorRed();
            Assert.Equal(Color.red, ColorOf(A));
            Assert.Equal(new[] { 255, 0, 0, 255 }, A.GetColorAnnotation());
            Assert.Equal(original, ColorOf(B));

            ColorAnnotationToolManager.Instance.ResetColor();
            Assert.Equal(original, ColorOf(A));
            Assert.False(A.HasColorAnnotation());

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
    }
}
