/*
 * Runs process-documentation sessions through the main scene and inspects what lands on disk.
 * StartSession clears the Reports folder, wires a GIF recorder prefab into the process manager and
 * adds a handling object. The session tests feed reach, grab, move and release events, stop the
 * analysis and wait until the manager is no longer exporting before reading the HTML, GIF clips
 * and XML. The PNG tests call a PNGRecorder directly and read the file its callback names.
 */
using System.IO;
using System.Linq;
using MellaRix.GIF;
using MellaRix.ProcessDocumentation;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class ProcessDocumentationTests : ModulesHost
    {
        private static string ReportsDir => Path.Combine(AppRoot, "Reports");

        /// <summary>
        /// Loads the main scene with the process manager's recorder prefab wired as the inspector holds it (a
        /// GIFRecorder with its Camera), and a handling object of the scene registered with the manager.
        /// </summary>
        private static LeapHandlingObject StartSession()
        {
            // Clearing the folder first lets the tests use Assert.Single on analysis folders and
            // XML files.
            if (Directory.Exists(ReportsDir)) Directory.Delete(ReportsDir, true);
            LoadMain();
            var prefab = new GameObject("GifRecorder", typeof(Camera), typeof(GIFRecorder));
            ProcessManager.Instance.GifRecorderPrefab = prefab;
            var part = new GameObject("Housing").AddComponent<LeapHandlingObject>();
            Frames(3);
            return part;
        }

        [Fact]
        public void HandledObjectGivesHtmlReportWithGifClipsAndXml()
        {
            LeapHandlingObject part = StartSession();
            var handled = new HandlingObject { Id = 7, Name = "Housing" };
            Frames(30);
            part.Reached(handled, SideType.Left, 0.45f, 0.3f);
            part.Grabbed(handled, SideType.Left);
            Frames(10);
            part.Moved(handled, SideType.Left, 0.2f, 0.1f);
            part.Released(handled, SideType.Left, 0.2f);
            Frames(120);

            ProcessManager.Instance.StopAnalysis();
            Until(() => !ProcessManager.Instance.IsExporting);

            string analysis = Assert.Single(Directory.GetDirectories(ReportsDir, "analysis_*"));
            // The HTML sits inside the analysis folder and carries that folder's own name.
            string html = File.ReadAllText(Path.Combine(analysis, Path.GetFileName(analysis) + ".html"));
            Assert.Contains("Left hand reached towards Housing.", html);
            Assert.Contains("Housing grasped with left hand.", html);
            string[] gifs = Directory.GetFiles(Path.Combine(analysis, "_static"), "*.gif");
            // This sequence of four events yields exactly two clips in the _static folder.
            Assert.Equal(2, gifs.Length);
            foreach (string gif in gifs)
            {
                byte[] bytes = File.ReadAllBytes(gif);
                // Each clip must start with the GIF89a header and end with the 0x3B trailer byte,
                // so a truncated file fails.
                Assert.Equal("GIF89a", System.Text.Encoding.ASCII.GetString(bytes, 0, 6));
                Assert.Equal(0x3B, bytes.Last());
            }
            Assert.Contains(Path.GetFileName(gifs[0]), html);
            // The XML is written at the Reports level, beside the analysis folder rather than
            // inside it.
            string xml = Assert.Single(Directory.GetFiles(ReportsDir, "analysis_*.xml"));
            Assert.Contains("Housing", File.ReadAllText(xml));
        }

        /// <summary>A new analysis started while the last report still waits for its clips leaves that report whole.</summary>
        [Fact]
        public void ReportStillExportingKeepsItsTasksWhenANewAnalysisStarts()
        {
            LeapHandlingObject part = StartSession();
            var handled = new HandlingObject { Id = 7, Name = "Housing" };
            Frames(30);
            part.Reached(handled, SideType.Left, 0.45f, 0.3f);

            // Starting again while the first report may still be exporting must not clear that
            // report's tasks; the reach event still has to reach the HTML.
            ProcessManager.Instance.StopAnalysis();
            ProcessManager.Instance.StartAnalysis();
            Until(() => !ProcessManager.Instance.IsExporting);

            // AllDirectories finds the HTML inside its analysis folder; Single shows the second
            // analysis had written no report of its own by the time exporting ended.
            string html = Assert.Single(Directory.GetFiles(ReportsDir, "analysis_*.html", SearchOption.AllDirectories));
            Assert.Contains("Left hand reached towards Housing.", File.ReadAllText(html));
            string xml = Assert.Single(Directory.GetFiles(ReportsDir, "analysis_*.xml"));
            Assert.Contains("Housing", File.ReadAllText(xml));
        }

        /// <summary>A PNGRecorder (with its Camera) writes the active camera's view as a PNG beside the data folder.</summary>
        [Fact]
        public void PngRecorderWritesTheViewAsPng()
        {
            // The recorder writes into AppRoot beside the data folder, where earlier runs leave
            // images, so these are removed first.
            foreach (string old in Directory.GetFiles(AppRoot, "eventRecording_*.png")) File.Delete(old);
            StartSession();
            var recorder = new GameObject("PngRecorder", typeof(Camera), typeof(PNGRecorder)).GetComponent<PNGRecorder>();
            Frames(1);
            string written = null;
            // The path arrives through the callback, so the test polls until it is set instead of
            // reading it right after the call.
            recorder.ExportPNG(path => written = path);
            Until(() => written != null, 10);

            byte[] png = File.ReadAllBytes(written);
            File.Delete(written);
            // The first four bytes are the PNG signature, and LoadImage then shows the whole file
            // decodes at 640 by 360.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
            var image = new Texture2D(2, 2);
            Assert.True(image.LoadImage(png));
            Assert.Equal((640, 360), (image.width, image.height));
        }

        /// <summary>A PNG exported in a second that already has an image is written beside it, not over it.</summary>
        [Fact]
        public void PngRecorderKeepsAnEarlierImageOfTheSameSecond()
        {
            foreach (string old in Directory.GetFiles(AppRoot, "eventRecording_*.png")) File.Delete(old);
            StartSession();
            var recorder = new GameObject("PngRecorder", typeof(Camera), typeof(PNGRecorder)).GetComponent<PNGRecorder>();
            Frames(1);
            // The earlier images: one for this second and for each of the next two, which the export may reach.
            string[] earlier = Enumerable.Range(0, 3).Select(s => Path.Combine(AppRoot,
                "eventRecording_" + System.DateTime.Now.AddSeconds(s).ToString("yyyy-M-dd--HH-mm-ss") + ".png")).ToArray();
            // Each earlier file holds a single byte, so its length later shows whether the export
            // overwrote it.
            foreach (string image in earlier) File.WriteAllBytes(image, new byte[] { 1 });
            string written = null;
            recorder.ExportPNG(path => written = path);
            Until(() => written != null, 10);

            // The written path must differ from all three names, even if the export lands one or
            // two seconds later.
            Assert.DoesNotContain(written, earlier);
            Assert.All(earlier, image => Assert.Single(File.ReadAllBytes(image)));
            // The earlier files and the new one all sit in AppRoot, so each is deleted here.
            foreach (string image in earlier.Append(written)) File.Delete(image);
        }
    }
}
