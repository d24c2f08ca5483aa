using System;
using System.Collections.Generic;
using Leap.Unity;
using MellaRix.Rendering;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Rendering;

namespace MellaRix.GIF
{
    /// <summary>
    /// Keeps the last seconds of the user's view as small frames, rendered from the active camera's
    /// pose into a WIDTH x HEIGHT texture at a fixed frame rate and read back asynchronously, and
    /// exports a time span of them as a GIF on a worker thread. An export waits until its end time
    /// has passed, so the frames up to then are recorded.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class GIFRecorder : MonoBehaviour
    {
        public const int WIDTH = 320;
        public const int HEIGHT = 180;

        [SerializeField]
        private int _frameRate = 10;

        [Tooltip("Seconds of frames kept for exports.")]
        [SerializeField]
        private float _bufferSeconds = 20f;

        private class ExportRequest
        {
            public string Path;
            public float StartTime;
            public float EndTime;
            public Action<string> Callback;
        }

        /// <summary>An export handed to the exporter: its own copies of the frame buffers.</summary>
        private class RunningExport
        {
            public List<NativeArray<Color32>> Buffers;
            public bool Finished;
        }

        private readonly Queue<Frame> _recordingBuffer = new Queue<Frame>();
        private readonly Queue<KeyValuePair<float, AsyncGPUReadbackRequest>> _readbacks = new Queue<KeyValuePair<float, AsyncGPUReadbackRequest>>();
        private readonly List<ExportRequest> _requests = new List<ExportRequest>();
        private readonly List<RunningExport> _running = new List<RunningExport>();

        private Camera _camera;
        private RenderTexture _renderTexture;
        private GIFExporter _exporter;
        private float _nextCaptureTime;
        private int _frameCount;

        /// <summary>Frames are captured only while this is set.</summary>
        public bool IsRecording { get; set; }

        /// <summary>Exports requested and not yet written (or failed).</summary>
        public int PendingExports => _requests.Count + _running.Count;

        private void Awake()
        {
            _exporter = new GIFExporter(_frameRate, WIDTH, HEIGHT);
        }

        private void Start()
        {
            _camera = GetComponent<Camera>();
            _renderTexture = new RenderTexture(WIDTH, HEIGHT, 24) { name = "ProcessDocumentationGIF" };
            _renderTexture.Create();
            _camera.targetTexture = _renderTexture;
            _camera.fieldOfView = 60f;
            // Rendered on demand only.
            _camera.enabled = false;
        }

        /// <summary>
        /// Exports the frames from startTime to endTime (Time.time) to a GIF at path; the callback
        /// gets the path on the main thread once the file is written.
        /// </summary>
        public void ExportGIF(string path, float startTime, float endTime, Action<string> callback)
        {
            _requests.Add(new ExportRequest { Path = path, StartTime = startTime, EndTime = endTime, Callback = callback });
        }

        private void Update()
        {
            ReadBackFrames();

            for (int i = 0; i < _requests.Count; i++)
            {
                // Waits for the end time and for the read-backs of the frames up to it.
                if (_requests[i].EndTime <= Time.time && (_readbacks.Count == 0 || _readbacks.Peek().Key > _requests[i].EndTime))
                {
                    StartExport(_requests[i]);
                    _requests.RemoveAt(i--);
                }
            }

            FinishExports();
            TrimRecording();
        }

        private void LateUpdate()
        {
            if (!IsRecording || _camera == null || Time.time < _nextCaptureTime)
                return;

            float interval = 1f / Mathf.Max(1, _frameRate);
            _nextCaptureTime = Mathf.Max(_nextCaptureTime + interval, Time.time);

            if (Singleton<CameraManager>.Instance != null && Singleton<CameraManager>.Instance.Active != null)
            {
                Transform active = Singleton<CameraManager>.Instance.Active.transform;
                _camera.transform.SetPositionAndRotation(active.position, active.rotation);
            }
            _camera.Render();
            _readbacks.Enqueue(new KeyValuePair<float, AsyncGPUReadbackRequest>(Time.time, AsyncGPUReadback.Request(_renderTexture)));
        }

        /// <summary>Moves finished read-backs, in request order, into the recording buffer.</summary>
        private void ReadBackFrames()
        {
            while (_readbacks.Count > 0)
            {
                var readback = _readbacks.Peek();
                if (readback.Value.hasError)
                {
                    CCLogger.LogWarning("AsyncGPUReadback error.");
                }
                else if (readback.Value.done)
                {
                    NativeArray<Color32> data = readback.Value.GetData<Color32>();
                    NativeArray<Color32> buffer = FramePool.Get();
                    if (data.Length == buffer.Length)
                    {
                        buffer.CopyFrom(data);
                        _recordingBuffer.Enqueue(new Frame(_frameCount++, readback.Key, buffer));
                    }
                    else
                    {
                        FramePool.Recycle(buffer);
                    }
                }
                else
                {
                    break;
                }
                _readbacks.Dequeue();
            }
        }

        /// <summary>
        /// Samples the span at the frame rate and hands copies of its frames to the exporter, so the
        /// recording can go on recycling its buffers while the GIF is encoded.
        /// </summary>
        private void StartExport(ExportRequest request)
        {
            List<Frame> sampled = FrameSampling.ResampleNearest(_recordingBuffer, request.StartTime, request.EndTime, 1f / Mathf.Max(1, _frameRate));
            if (sampled.Count == 0)
            {
                Pool<List<Frame>>.Recycle(sampled);
                CCLogger.LogWarning("No frames recorded between " + request.StartTime + " and " + request.EndTime + ", " + request.Path + " not written.");
                return;
            }

            var copies = new Dictionary<int, NativeArray<Color32>>();
            List<Frame> frames = Pool<List<Frame>>.Spawn();
            foreach (Frame frame in sampled)
            {
                if (!copies.TryGetValue(frame.FrameID, out NativeArray<Color32> copy))
                {
                    copy = FramePool.Get();
                    copy.CopyFrom(frame.FrameBuffer);
                    copies.Add(frame.FrameID, copy);
                }
                frames.Add(new Frame(frame.FrameID, frame.FrameTime, copy));
            }
            Pool<List<Frame>>.Recycle(sampled);

            var running = new RunningExport { Buffers = new List<NativeArray<Color32>>(copies.Values) };
            _running.Add(running);
            Action<string> callback = request.Callback;
            _exporter.Export(frames, request.Path, path =>
            {
                running.Finished = true;
                callback?.Invoke(path);
            });
        }

        /// <summary>
        /// Raises the callbacks of the written GIFs and gives their buffers back; an export whose
        /// thread ended without a file (it failed) is dropped.
        /// </summary>
        private void FinishExports()
        {
            if (_running.Count == 0)
                return;

            bool threadsRunning = _exporter.IsExporting();
            int finished;
            do
            {
                finished = CountFinished();
                _exporter.Update();
            }
            while (CountFinished() != finished);

            for (int i = 0; i < _running.Count; i++)
            {
                if (_running[i].Finished || !threadsRunning)
                {
                    foreach (NativeArray<Color32> buffer in _running[i].Buffers)
                        FramePool.Recycle(buffer);
                    _running.RemoveAt(i--);
                }
            }
        }

        private int CountFinished()
        {
            int count = 0;
            foreach (RunningExport running in _running)
            {
                if (running.Finished)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Drops frames older than the buffer length, but keeps those a waiting export still needs.
        /// </summary>
        private void TrimRecording()
        {
            float keepFrom = Time.time - _bufferSeconds;
            foreach (ExportRequest request in _requests)
                keepFrom = Mathf.Min(keepFrom, request.StartTime - 1f);

            while (_recordingBuffer.Count > 0 && _recordingBuffer.Peek().FrameTime < keepFrom)
                FramePool.Recycle(_recordingBuffer.Dequeue().FrameBuffer);
        }

        private void OnDestroy()
        {
            while (_recordingBuffer.Count > 0)
                _recordingBuffer.Dequeue().FrameBuffer.Dispose();
            FramePool.DisposeAll();
            if (_camera != null)
                _camera.targetTexture = null;
            if (_renderTexture != null)
                _renderTexture.Release();
        }
    }
}
