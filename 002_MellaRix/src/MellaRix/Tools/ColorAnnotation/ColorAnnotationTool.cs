using MellaRix.Networking;
using MellaRix.Selection;
using UnityEngine;

namespace MellaRix.Tools.ColorAnnotation
{
    /// <summary>
    /// Colour operations go through the command manager so they follow its execution path.
    /// </summary>
    public class ColorAnnotationTool : CCTool
    {
        private ColorAnnotationToolManager _colorManager;

        public void Instantiate(ColorAnnotationToolManager colorManager)
        {
            _colorManager = colorManager;
        }

        /// <summary>
        ///     Applies a color to everything currently selected.
        /// </summary>
        public void ApplyColor(Color32 c)
        {
            // Uses the top-level selected objects, so children of a selected parent are not
            // coloured twice.
            var command = new ColorAnnotationCommand(SelectionManager.Instance.TopSelectedObjectsID, c, false);
            ICommandManager.Instance.ExecuteCommand(command);
        }

        /// <summary>
        ///     Returns all selected objects to their original color.
        /// </summary>
        public void ReturnToOriginalColor()
        {
            // The reset uses every selected ID, not only the top-level ones.
            var command = new ResetColorCommand(SelectionManager.Instance.SelectedObjectsID);
            ICommandManager.Instance.ExecuteCommand(command);
        }
    }
}
