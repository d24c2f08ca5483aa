using System.Globalization;
using MellaRix.Configuration;
using MellaRix.Measurement;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    public class MeasureTests : ToolScene
    {
        /// <summary>
        /// The measurement tool is spawned from a prefab in OnJoinedRoom (MeasurementManager hands it the tool in the
        /// spawn callback); here its component sits on a GameObject with the parts the prefab holds, and the test hands
        /// it to the manager as that callback does.
        /// </summary>
        [Fact]
        public void TheDistanceBetweenTwoPickedPointsShowsInTheConfiguredUnit()
        {
            LoadModel();
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var go = new GameObject("MeasurementTool");
                MeasurementToolContent(go);
                var tool = go.GetComponent<MeasurementTool>();
                tool.Instantiate(MeasurementManager.Instance);
                tool.Activate();
                // The two points picked on box A: its bottom corner and the top of the same edge (A is 2 m high).
                tool.MeasurementStart.transform.position = A.transform.TransformPoint(Vector3.zero);
                tool.MeasurementEnd.transform.position = A.transform.TransformPoint(new Vector3(0f, 2f, 0f));
                Frames(2);

                var display = go.GetComponentInChildren<MeasurementDisplay>();
                Assert.Equal(2f, tool.CurrentDistance, 4);
                Assert.Equal("2.000m", display.DistanceDisplay1.text);

                // Lengths in centimetres (as the settings page sets them), then the end point picked again at half height.
                ConfigManager.Instance.General.Units.Lengths = "cm";
                tool.MeasurementEnd.transform.position = A.transform.TransformPoint(new Vector3(0f, 1f, 0f));
                Frames(2);
                Assert.Equal("100.0cm", display.DistanceDisplay1.text);
                Assert.Equal(display.DistanceDisplay1.text, display.DistanceDisplay2.text);
            }
            finally
            {
                ConfigManager.Instance.General.Units.Lengths = "m";
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
