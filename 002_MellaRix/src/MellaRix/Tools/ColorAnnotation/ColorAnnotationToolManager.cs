using MellaRix.Data.Import;
using UnityEngine;

namespace MellaRix.Tools.ColorAnnotation
{
    /// <summary>
    /// Entry points for fixed colour buttons. _tool is only set after a model import succeeds, so
    /// these calls fail before that.
    /// </summary>
    public class ColorAnnotationToolManager : Singleton<ColorAnnotationToolManager>
    {
        private ColorAnnotationTool _tool;

        private void Start()
        {
            ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
        }

        private void ImportSucceed(ISceneScript scene)
        {
            Instantiate();
        }

        private void Instantiate()
        {
            _tool = gameObject.GetComponentInChildren<ColorAnnotationTool>(true);
            _tool.Instantiate(this);
        }

        /// <summary>
        ///     Calls ApplyColor() to set the color of the selected object to red.
        /// </summary>
        public void SetColorRed()
        {
            _tool.ApplyColor(new Color(1, 0, 0));
        }

        /// <summary>
        ///     Calls ApplyColor() to set the color of the selected object to green.
        /// </summary>
        public void SetColorGreen()
        {
            _tool.ApplyColor(new Color(0, 1, 0));
        }

        /// <summary>
        ///     Calls ApplyColor() to set the color of the selected object to blue.
        /// </summary>
        public void SetColorBlue()
        {
            _tool.ApplyColor(new Color(0, 0, 1));
        }

        /// <summary>
        ///     Calls ApplyColor() to set the color of the selected object to transparent.
        /// </summary>
        public void SetColorTransparent()
        {
            // Half-transparent white, with alpha 0.5.
            _tool.ApplyColor(new Color(1, 1, 1, 0.5f));
        }

        /// <summary>
        ///     Calls the ReturnToOriginalColor() function in tool.
        /// </summary>
        public void ResetColor()
        {
            _tool.ReturnToOriginalColor();
        }

        /// <summary>
        ///     Calls ApplyColor() to set the color of the selected object to yellow.
        /// </summary>
        public void SetColorYellow()
        {
            _tool.ApplyColor(new Color(1, 1, 0));
        }

        /// <summary>
        ///     Calls ApplyColor() to set the color of the selected object to white.
        /// </summary>
        public void SetColorWhite()
        {
            _tool.ApplyColor(new Color(1, 1, 1));
        }
    }
}
