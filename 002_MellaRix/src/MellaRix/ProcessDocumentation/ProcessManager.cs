/*
 * Runs one analysis session: it records events from registered handling objects into an analysis
 * builder, has GIFs exported for reach and move events, and at the end writes HTML and Ticon
 * reports. A handling object registers itself, which subscribes the manager's five handlers to its
 * delegates. StartAnalysis has to run before events are recorded, because the handlers do nothing
 * while the builder is null. StopAnalysis starts a coroutine that waits up to 45 seconds for
 * pending GIF work and then writes the reports.
 */
using MellaRix.GIF;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

namespace MellaRix.ProcessDocumentation
{
    public class ProcessManager : Singleton<ProcessManager>
    {

        private HashSet<IHandlingObject> _handlingObjects = new HashSet<IHandlingObject>();
        private IAnalysisBuilder _analysisBuilder;

        public GameObject GifRecorderPrefab;
        private GIFRecorder _gifRecorder;

        private string _analysisName;
        private string _analysisPath;
        private string _gifFilePath;

        private bool _initialized;
        private int _pendingAnalysisTask;

        public bool IsExporting { get; private set; }

        private void Start()
        {
            _gifRecorder = Instantiate(GifRecorderPrefab, transform).GetComponent<GIFRecorder>();
            _gifRecorder.IsRecording = false;
            // The analysis runs for the session; ApplicationManager.ExitMellaRix stops it.
            StartAnalysis();
        }

        /// <summary>
        /// Each call creates a new timestamped folder under the reports directory, with a _static
        /// subfolder for GIFs, plus a new builder, so tasks are no longer added to a previous run.
        /// </summary>
        public void StartAnalysis()
        {
            _gifRecorder.IsRecording = true;

            _analysisName = "analysis_" + DateTime.Now.ToString("yyyy-M-dd--HH-mm-ss");

            var ReportsDirectory = IOUtility.ReportsDirectory;
            if (!Directory.Exists(ReportsDirectory))
                Directory.CreateDirectory(ReportsDirectory);

            _analysisPath = Path.Combine(ReportsDirectory, _analysisName);
            if (!Directory.Exists(_analysisPath))
                Directory.CreateDirectory(_analysisPath);

            _gifFilePath = Path.Combine(_analysisPath, "_static");
            if (!Directory.Exists(_gifFilePath))
                Directory.CreateDirectory(_gifFilePath);

            _analysisBuilder = new AnalysisBuilder();

            _initialized = true;
        }

        #region Event Receiver

        private void OnReached(HandlingObject handlingObj, SideType side, float distance, float time)
        {
            // The GIF span ends now and begins the reach time earlier. For example, a 2 s reach
            // reported at t=30 covers 28 to 30.
            if (_analysisBuilder != null)
            {
                var task = _analysisBuilder.CreateReachedTask(handlingObj, side, distance, time);

                StartCoroutine(InvokeGIFExport(task, Time.time - time, Time.time));
            }
        }

        /// <summary>
        /// Grab, release and positioning events only add a task; no GIF is made for them.
        /// </summary>
        private void OnGrabbed(HandlingObject handlingObj, SideType side)
        {
            _analysisBuilder?.CreateGrabbedTask(handlingObj, side);
        }

        private void OnMoved(HandlingObject handlingObj, SideType side, float distance, float time)
        {
            if (_analysisBuilder != null)
            {
                var task = _analysisBuilder.CreateMovedTask(handlingObj, side, distance, time);

                StartCoroutine(InvokeGIFExport(task, Time.time - time, Time.time));
            }
        }

        private void OnReleased(HandlingObject handlingObj, SideType side, float distance)
        {
            _analysisBuilder?.CreateReleasedTask(handlingObj, side, distance);
        }

        private void OnPositioned(HandlingObject handlingObj, SideType side, float distance, int HandlingPositionId)
        {
            _analysisBuilder?.CreatePositionedTask(handlingObj, side, distance, HandlingPositionId);
        }

        #endregion

        #region Handling Object Management

        public bool IsObjectRegistered(IHandlingObject handlingObj)
        {
            return _handlingObjects.Contains(handlingObj);
        }

        /// <summary>
        /// Callers check IsObjectRegistered first, because a second call would add the handlers to
        /// the delegates again while the set keeps a single entry.
        /// </summary>
        public void RegisterHandlingObject(IHandlingObject handlingObj)
        {
            _handlingObjects.Add(handlingObj);

            handlingObj.Reached += OnReached;
            handlingObj.Grabbed += OnGrabbed;
            handlingObj.Moved += OnMoved;
            handlingObj.Released += OnReleased;
            handlingObj.Positioned += OnPositioned;
        }

        /// <summary>
        /// Returns whether the object was in the set. The handlers are removed either way.
        /// </summary>
        public bool UnregisterHandlingObject(IHandlingObject handlingObj)
        {
            handlingObj.Reached -= OnReached;
            handlingObj.Grabbed -= OnGrabbed;
            handlingObj.Moved -= OnMoved;
            handlingObj.Released -= OnReleased;
            handlingObj.Positioned -= OnPositioned;

            return _handlingObjects.Remove(handlingObj);
        }

        #endregion

        /// <summary>
        /// The counter covers the 1.5 s wait, so ExportRoutine keeps waiting while a GIF has not
        /// yet been handed to the recorder. The counter is decremented as soon as ExportGIF
        /// returns.
        /// </summary>
        private IEnumerator InvokeGIFExport(AnalysisTask task, float startTime, float endTime)
        {
            _pendingAnalysisTask++;

            // wait so the GIFRecorder can capture this time span and its relevant frames
            yield return new WaitForSeconds(1.5f);

            // create file path
            var path = Path.Combine(_gifFilePath, "eventRecording_" + DateTime.Now.ToString("yyyy-M-dd--HH-mm-ss_" + task.Id) + ".gif");

            // create export callback
            Action<string> exportCallback = (string path) => { task.ImagePath = path; };

            // add exporting duration to endTime so the GIFRecorder can sychronize its exporting duration with actual event duration (driven by button presses)
            _gifRecorder.ExportGIF(path, startTime, endTime + 0.25f, exportCallback);
            _pendingAnalysisTask--;
        }

        /// <summary>
        /// The export starts before recording stops. The routine runs over later frames, so it
        /// continues after this method returns.
        /// </summary>
        public void StopAnalysis()
        {
            ExportAnalysis();
            _gifRecorder.IsRecording = false;
        }

        private void ExportAnalysis()
        {
            // Until StartAnalysis has run there is no folder or builder, so nothing is exported.
            if (_initialized)
                StartCoroutine(ExportRoutine());
        }

        private IEnumerator ExportRoutine()
        {
            IsExporting = true;

            var startTime = Time.time;
            var hmlFilePath = Path.Combine(_analysisPath, _analysisName + ".html");
            // Kept in a local so the reports use this builder even if StartAnalysis replaces the
            // field during the wait.
            var analysisBuilder = _analysisBuilder;

            while (_gifRecorder.PendingExports != 0 || _pendingAnalysisTask != 0)
            {
                // After 45 s the wait ends, and the reports are written with whatever GIF paths
                // have been set by then.
                if (Time.time - startTime >= 45)
                {
                    CCLogger.LogError("ProcessManager: GIF exports didn't finish within 45 seconds. Analysis will be created anyways. Some files may be missing.");
                    break;
                }
                else
                    yield return null;
            }

            // An exception from either exporter is logged. If the HTML export throws, the Ticon
            // export is skipped, and IsExporting is cleared in every case.
            try
            {
                HtmlAnalysisExporter.Export(hmlFilePath, analysisBuilder);
                TiconAnalysisExporter.Export(analysisBuilder);
            }
            catch(Exception e)
            {
                Debug.LogError(e);
            }
            finally
            {
                IsExporting = false;
            }

            yield break;
        }
    }
}
