/*
 * Tests the screenshot tool end to end. PlaceTool builds the tool under ScreenShotToolManager with
 * its camera and countdown prefabs. Each test then imports a cube and switches the manager on.
 * PullTrigger runs the action the tool left in UserManager's private field. The tests then wait
 * for PNG files in the screenshot folder under AppRoot.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MellaRix.CountDown;
using MellaRix.Tools;
using MellaRix.Tools.Screenshot;
using MellaRix.User;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MellaRix.Tests.SaveExport
{
    public class ScreenshotTests : SceneHost
    {
        /// <summary>
        /// The screenshot folder sits under AppRoot, the folder above the data path, so each test
        /// reads shots from a fixed location beside the program.
        /// </summary>
        private static string ShotDir => Path.Combine(AppRoot, IOUtility.SCREENSHOT_FOLDER);

        /// <summary>
        /// The screenshot tool as the scene holds it: under its manager, with its camera prefab (camera, overlay
        /// text on a canvas) and its countdown prefab (a one-second countdown text).
        /// </summary>
        private static ScreenshotTool PlaceTool()
        {
            ScreenshotTool tool = null;
            Start(() =>
            {
                // Prefabs lie outside the scene (the stand-in keeps a registered resource so).
                UnityEngine.StandIn.Player.RegisterPrefab("Test/ScreenshotCamera", () =>
                {
                    var camera = new GameObject("ScreenshotCamera", typeof(Camera));
                    camera.AddComponent<ScreenshotCamera>();
                    ScreenshotInfo info = camera.AddComponent<ScreenshotInfo>();
                    var canvas = new GameObject("Canvas", typeof(Canvas), typeof(CanvasScaler));
                    canvas.transform.SetParent(camera.transform);
                    var text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
                    text.transform.SetParent(canvas.transform);
                    // The text field is private and declared on ScreenshotOverlay, so it is looked
                    // up on that type and set on the ScreenshotInfo component.
                    typeof(ScreenshotOverlay).GetField("_textField", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(info, text);
                    return camera;
                });
                UnityEngine.StandIn.Player.RegisterPrefab("Test/CountDown", () =>
                {
                    var countDown = new GameObject("CountDown");
                    new GameObject("Text").AddComponent<TextMeshPro>().transform.SetParent(countDown.transform);
                    // A limit of 1 keeps the countdown that precedes the shots short, so the waits
                    // below end quickly.
                    countDown.AddComponent<CountDownTool>().TimeLimit = 1;
                    return countDown;
                });
                var toolObject = new GameObject("ScreenshotTool");
                toolObject.transform.SetParent(ScreenShotToolManager.Instance.transform);
                tool = toolObject.AddComponent<ScreenshotTool>();
                // Resources.Load hands back the objects that the factories registered above build
                // under these names.
                tool.ScreenShotCamera = Resources.Load<GameObject>("Test/ScreenshotCamera");
                tool.CountDownToolPrefab = Resources.Load<GameObject>("Test/CountDown");
            });
            return tool;
        }

        /// <summary>The user pulls the trigger (no controller here): UserManager runs the action the tool left with it.</summary>
        private static void PullTrigger()
        {
            // The field is null until the manager is active, so calling this earlier fails with a
            // NullReferenceException instead of taking shots.
            var pending = (Action)typeof(UserManager).GetField("_triggerAction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UserManager.Instance);
            pending();
        }

        [Fact]
        public void ShotsAreTakenWhenTheToolIsSwitchedOffDuringTheCountdownButNotBeforeTheTrigger()
        {
            ScreenshotTool tool = PlaceTool();
            ListensFirst(typeof(ScreenShotToolManager));
            GrantObj();
            Import(WriteCube());
            ScreenShotToolManager.Instance.Active = true;
            ScreenShotToolManager.Instance.Active = false;
            // Switching on and off with no trigger must leave no pending action behind, so no shot
            // can start later.
            Assert.Null(typeof(UserManager).GetField("_triggerAction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UserManager.Instance));

            ScreenShotToolManager.Instance.Active = true;
            PullTrigger();
            ScreenShotToolManager.Instance.Active = false;
            // Switching off after the trigger does not stop the running countdown.
            Assert.True(tool.CountDownTool.CountDownActive);
            // The shots still arrive: four files, as many as a normal trigger takes.
            Wait(() => Directory.Exists(ShotDir) && Directory.GetFiles(ShotDir, "*.png").Length == 4);
        }

        [Fact]
        public void TriggerTakesFourBlankScreenshotsOfTheScreenSize()
        {
            ScreenshotTool tool = PlaceTool();
            ListensFirst(typeof(ScreenShotToolManager));
            GrantObj();
            Import(WriteCube());
            ScreenShotToolManager.Instance.Active = true;
            Assert.True(tool.IsActive);

            PullTrigger();
            // The tool switches itself off once its shots are written, which marks the end of the
            // run.
            Wait(() => !tool.IsActive);

            string[] shots = Directory.GetFiles(ShotDir, "*.png").OrderBy(p => p).ToArray();
            Assert.Equal(4, shots.Length);
            // The suffix _0 to _3 numbers the four shots of one trigger after a shared timestamp.
            Assert.All(shots.Select(Path.GetFileName), n => Assert.Matches(@"^Screenshot_\d{4}-\d{1,2}-\d{2}--\d{2}-\d{2}-\d{2}_[0-3]\.png$", n));
            foreach (string shot in shots)
            {
                // The 2×2 size is only a starting size: LoadImage replaces it with the PNG's own
                // width and height.
                var image = new Texture2D(2, 2);
                Assert.True(image.LoadImage(File.ReadAllBytes(shot)));
                Assert.Equal((1920, 1080), (image.width, image.height));
            }
        }
    }
}
