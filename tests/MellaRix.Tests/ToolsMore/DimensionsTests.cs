/*
 * Checks that the dimensions tool shows extents and name labels for the selection only while it is
 * on, using the two-box model that ToolScene loads. The current culture is switched to the
 * invariant one for the test and restored in finally, so the formatted lengths can be compared
 * with fixed strings.
 */
using System.Globalization;
using System.Linq;
using MellaRix.Selection;
using MellaRix.Tools.Info;
using MellaRix.Tools.Scaling;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    public class DimensionsTests : ToolScene
    {
        /// <summary>The extents labels that the dimensions tool shows (the scaling tool has its own).</summary>
        private static BoundsExtentsDisplay[] Displays()
            => ComponentInfoManager.Instance.GetComponentsInChildren<BoundsExtentsDisplay>().ToArray();

        [Fact]
        public void TheSelectionsBoundsAreShownWhileTheToolIsOn()
        {
            LoadModel();
            // Kept so that the finally block can restore it, whatever the assertions do.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Nothing selected: the tool is on but shows nothing.
                ComponentInfoManager.Instance.DimensionsToolActive();
                Frames(1);
                // Displays() searches under the manager, so an empty result means that no label
                // object exists for an empty selection.
                Assert.Empty(Displays());

                SelectionManager.Instance.SelectObject(A);
                Frames(1);
                // AddBox in ToolScene builds box A as 1 x 2 x 1 m, so the three labels read 1, 2
                // and 1 with three decimals.
                BoundsExtentsDisplay display = Assert.Single(Displays());
                Assert.Equal(new[] { "1.000m", "2.000m", "1.000m" }, new[] { display.XText.text, display.YText.text, display.ZText.text });
                Assert.Equal("A", ComponentInfoManager.Instance.GetComponentInChildren<InfoNameDisplay>().NameText.text);

                // Turning the tool off is expected to remove the labels within one frame.
                ComponentInfoManager.Instance.DimensionsToolDeactive();
                Frames(1);
                Assert.Empty(Displays());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
