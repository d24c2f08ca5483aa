using System;
using System.Collections;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.CountDown;
using MellaRix.Ergonomics;
using MellaRix.Interaction;
using MellaRix.Rendering;
using MellaRix.Tools.Screenshot;
using MellaRix.User;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MellaRix.Tools
{
    /// <summary>
    /// A countdown is followed by a cross fade, and the shots are taken at the fade's midpoint.
    /// </summary>
    public class ScreenshotTool : CCTool
    {
        public CountDownTool CountDownTool { get; protected set; }
        public GameObject ScreenShotCamera;
        public GameObject CountDownToolPrefab;

        private ScreenshotCamera _screenshotCamera;
        private CrossFade _crossFade;
        /// <summary>
        /// True while a countdown is running, so Deactivate does not cancel a shot in progress.
        /// </summary>
        private bool _countDownEnter;
        private ScreenShotToolManager _tool;

        /// <summary>
        ///Instantiate screenshot tool. Create count down tool and screenshot folder if not exists, camera and listener
        /// </summary>
        /// <param name="tool"></param>
        public void Instantiate(ScreenShotToolManager tool)
        {
            _tool = tool;
            // The countdown tool must exist before the final Deactivate call below.
            CreateCountDownTool();

            var screenshotDir = IOUtility.ScreenshotDirectory;
            //Create the Screenshot folder if it not exists
            if (!System.IO.Directory.Exists(screenshotDir))
            {
                System.IO.Directory.CreateDirectory(screenshotDir);
            }
            
            CreateScreenshotCamera();

            // The fade component is reused if present; otherwise it is added to the main camera
            // object.
            _crossFade = Singleton<MainCamera<VRCamera>>.Instance.Camera.GetComponent<CrossFade>();

            if (_crossFade == null)
            {
                _crossFade = Singleton<MainCamera<VRCamera>>.Instance.gameObject.AddComponent<CrossFade>();
            }

            // Subscribed once per call, so calling Instantiate twice would take the screenshots
            // twice.
            _crossFade.OnMidpointReached += TakeScreenshots;
            _countDownEnter = false;
            CountDownTool.Deactivate();
        }

        /// <summary>
        /// Calling virtual method base.Activate
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            _countDownEnter = false;
            UseTrigger();
        }

        /// <summary>
        /// Calling virtual method base,.Deactivate
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();
            // A countdown already under way is left to finish; only an idle tool releases the
            // trigger.
            if (!_countDownEnter)
            {
                CountDownTool.Deactivate();
                Singleton<UserManager>.Instance.CancelTrigger();
            }
        }

        /// <summary>
        /// Instantiate a screenshot camera with parent this transform
        /// </summary>
        private void CreateScreenshotCamera()
        {
            _screenshotCamera = Instantiate(ScreenShotCamera)
                .GetComponent<ScreenshotCamera>();


            _screenshotCamera.transform.SetParent(transform);
        }

        /// <summary>
        /// Search for selected camera type and set the camera and canvas to this type
        /// </summary>
        /// <param name="cameraModus"></param>
        /// <param name="thisCamera"></param>
        /// <param name="canvas"></param>
        /// <param name="canvasScaler"></param>
        public void UpdateUIOverlay(int cameraModus, Camera thisCamera, Canvas canvas, CanvasScaler canvasScaler)
        {
            // Mode 0 is perspective; every other index is orthographic.
            switch (cameraModus)
            {
                //Perspective camera
                case 0:
                    thisCamera.orthographic = false;
                    // A wide field of view for the head-position shot.
                    thisCamera.fieldOfView = 100f;
                    
                    canvas.renderMode = RenderMode.ScreenSpaceCamera;
                    canvas.pixelPerfect = true;
                    canvas.worldCamera = thisCamera;
                    // The overlay sits just in front of the near area so it is drawn over the
                    // scene.
                    canvas.planeDistance = 0.05f;
                    
                    canvasScaler.uiScaleMode =
                        UnityEngine.UI.CanvasScaler.ScaleMode.ConstantPhysicalSize;
                    canvasScaler.fallbackScreenDPI = 96f;
                    canvasScaler.defaultSpriteDPI = 96f;
                    canvasScaler.referencePixelsPerUnit = 100f;
                    break;
                //Orthographic camera
                default:
                    thisCamera.orthographic = true;
                    // Matches the 0.3 size passed in the orthographic settings.
                    thisCamera.orthographicSize = 0.3f;
                    
                    canvas.renderMode = RenderMode.ScreenSpaceCamera;
                    canvas.pixelPerfect = true;
                    canvas.worldCamera = thisCamera;
                    canvas.planeDistance = 0.05f;
                    
                    canvasScaler.uiScaleMode =
                        CanvasScaler.ScaleMode.ConstantPixelSize;
                    canvasScaler.scaleFactor = 1.25f;
                    canvasScaler.referencePixelsPerUnit = 100f;
                    break;
            }
        }

        /// <summary>
        /// Use the trigger to execute the code if the trigger pressed
        /// </summary>
        private void UseTrigger()
        {
            Singleton<UserManager>.Instance.UseTrigger(StartScreenshot);
        }

        /// <summary>
        /// Instantiate the countdown tool and sets it parent to this transform. add "OnCountdownFinished" as listener
        /// </summary>
        private void CreateCountDownTool()
        {
            CountDownTool = Instantiate(CountDownToolPrefab)
                .GetComponent<MellaRix.CountDown.CountDownTool>();
            CountDownTool.transform.SetParent(transform);
            CountDownTool.OnCountdownFinished.AddListener(OnCountdownFinished);
        }

        /// <summary>
        /// Activate the CountDowntool
        /// </summary>
        private void StartScreenshot()
        {
            // Set before the countdown starts so that a Deactivate in between keeps the countdown
            // running.
            _countDownEnter = true;
            CountDownTool.Activate();
        }
        
        /// <summary>
        /// Activate cross fade
        /// </summary>
        private void OnCountdownFinished()
        {
            _countDownEnter = false;
            _crossFade.Fade();
        }

        /// <summary>
        /// take the screenshots if the camera was activated
        /// </summary>
        private void TakeScreenshots()
        {
            // Nothing is captured if the screenshot camera is inactive, and the tool is not
            // deactivated in that case.
            if (_screenshotCamera.gameObject.activeSelf)
            {
                StartCoroutine(TakeScreenshotsCoroutine());
            }
        }

        /// <summary>
        /// get the screenshot sittings and search for the selectedCamera type. 
        /// Update UI and take screenshots with updates screenshot settings after camera has changed.
        /// </summary>
        /// <returns></returns>
        private IEnumerator TakeScreenshotsCoroutine()
        {
            Canvas canvas = _screenshotCamera.gameObject.GetComponentInChildren<Canvas>();
            CanvasScaler canvasScaler = canvas.gameObject.GetComponent<CanvasScaler>();
            Camera thisCamera = _screenshotCamera.Camera;

            DateTime dt = DateTime.Now;

            // The scene is expected to be an InternalScene; otherwise scene is null and the next
            // line throws.
            var scene = Singleton<DataManager>.Instance.GetReader().GetScene() as InternalScene;
            // With no file path the shots carry an empty scene name.
            var sceneName = "";
            if (scene.Filepath != null)
            {
                sceneName = scene.Filepath;
            }

            var screenshotInfo = _screenshotCamera.GetComponent<ScreenshotInfo>();
            if (Singleton<ErgonomicsSystem>.Instance.IsErgonomyActive)
            {
                screenshotInfo.SetErgoInfos(Singleton<ErgonomicsSystem>.Instance.CurrentHumanModel, Singleton<ErgonomicsSystem>.Instance.CurrentTask, dt,
                    System.IO.Path.GetFileName(sceneName));
            }
            else
            {
                screenshotInfo.SetDefaultInfos(dt, System.IO.Path.GetFileName(sceneName));
            }

            var settings = GetScreenshotSettings();

            for (int i = 0; i < settings.Length; i++)
            {
                UpdateUIOverlay(i, thisCamera, canvas, canvasScaler);
                // Waits one frame so the camera and canvas changes take effect before the capture.
                yield return null;
                _screenshotCamera.CaptureScreenshot(settings[i]);
            }

            // Runs after all shots; _countDownEnter is false here, so the trigger is released.
            Deactivate();
        }

        /// <summary>
        /// get the storing settings about the camera before it has changed
        /// </summary>
        /// <returns></returns>
        private ScreenshotSettings[] GetScreenshotSettings()
        {
            var headTransform = Singleton<CameraManager>.Instance.Active.transform;
            // The orthographic shots centre on a point 0.4 units in front of the head.
            var position = headTransform.position + headTransform.forward * 0.4f;
            return new[]
            {
                //Perspective glasses
                new ScreenshotSettings(IOUtility.GetScreenshotFileName(0),
                    headTransform.position, headTransform.rotation, false),
                //Orthographic top
                new ScreenshotSettings(IOUtility.GetScreenshotFileName(1),
                    position + headTransform.rotation.SnapRotation(90f) * Vector3.up,
                    Quaternion.LookRotation(-(headTransform.rotation.SnapRotation(90f) * Vector3.up), Vector3.up),
                    true, 0.3f),
                //Orthographic left
                new ScreenshotSettings(IOUtility.GetScreenshotFileName(2),
                    position + headTransform.rotation.SnapRotation(90f) * Vector3.left * 0.5f,
                    Quaternion.LookRotation(-(headTransform.rotation.SnapRotation(90f) * Vector3.left), Vector3.up),
                    true, 0.3f),
                //Orthographic right
                new ScreenshotSettings(IOUtility.GetScreenshotFileName(3),
                    position + headTransform.rotation.SnapRotation(90f) * Vector3.right,
                    Quaternion.LookRotation(-(headTransform.rotation.SnapRotation(90f) * Vector3.right), Vector3.up),
                    true, 0.3f)
            };
        }
    }
}
