// Stand-in for the Quick Outline asset (here namespace QuickOutline, class OutlineEffect; a rendering
// asset, not rebuilt): plain component state, nothing is drawn.
using UnityEngine;

namespace QuickOutline
{
    /// <summary>Draws an outline around the object's meshes (state only here).</summary>
    public class OutlineEffect : MonoBehaviour
    {
        /// <summary>Which parts of the outline are drawn.</summary>
        public enum Mode
        {
            OutlineAll,
            OutlineVisible,
            OutlineHidden,
            OutlineAndSilhouette,
            SilhouetteOnly,
        }

        public Mode OutlineMode { get; set; }

        public Color OutlineColor { get; set; } = Color.white;

        public float OutlineWidth { get; set; } = 2f;
    }
}
