/*
 * Saves single frames as PNG files, taken from a camera that follows the active scene camera.
 * ExportPNG renders this camera into a 640x360 render texture and queues an asynchronous GPU
 * readback. Update takes finished readbacks in queue order, writes each one as a PNG and passes
 * its path to that request's callback. At most 16 readbacks wait at once; when the queue is full,
 * the caller's callback gets null.
 */
using MellaRix.GIF;
using MellaRix.Rendering;
using System;
using System.Collections.Generic;
using System.IO;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Rendering;

namespace MellaRix.ProcessDocumentation
{
    public class PNGRecorder : MonoBehaviour
    {
        /// <summary>
        /// Pairs a pending readback with the callback that receives the written file path.
        /// </summary>
        private struct FrameReadbackRequest
        {
            public int FrameCount;
            public float FrameTime;
            public AsyncGPUReadbackRequest Request;
            public Action<string> ExportCallback;

            public FrameReadbackRequest(int frameCount, float frameTime, AsyncGPUReadbackRequest request, Action<string> exportCallback)
            {
                this.FrameCount = frameCount;
                this.FrameTime = frameTime;
                this.Request = request;
                this.ExportCallback = exportCallback;
            }
        }

        private Queue<FrameReadbackRequest> _requests = new Queue<FrameReadbackRequest>();

        private Camera _recordingCamera;

        private RenderTexture _renderTexture;

        static int WIDTH = 640;
        static int HEIGHT = 360;

        private void Start()
        {
            _recordingCamera = GetComponent<Camera>();
            
            _renderTexture = CreateRenderTexture("ProcessDocumentationGIF");
            // With targetTexture set, the camera renders into the texture instead of the screen,
            // so ExportPNG reads what this camera sees.
            _recordingCamera.targetTexture = _renderTexture;

            _recordingCamera.fieldOfView = 60.0f;
        }

        private RenderTexture CreateRenderTexture(string name)
        {
            // The size comes from WIDTH and HEIGHT, which SavePNG also uses to rebuild the image
            // from the readback data.
            RenderTexture rt = new RenderTexture(WIDTH, HEIGHT, 32)
            {
                name = name,
                filterMode = FilterMode.Trilinear,
                wrapMode = TextureWrapMode.Clamp,
                antiAliasing = 4,
            };

            rt.Create();
            return rt;
        }

        private void Update()
        {
            _recordingCamera.transform.position = CameraManager.Instance.Active.transform.position;
            _recordingCamera.transform.rotation = CameraManager.Instance.Active.transform.rotation;

            // Only the head of the queue is examined. A request still in flight stops the loop, so
            // files are written and callbacks run in request order even if a later readback
            // finished first.
            while (_requests.Count > 0)
            {
                var request = _requests.Peek();

                // A failed readback is dropped, and its callback is never called.
                if (request.Request.hasError)
                {
                    CCLogger.LogWarning("AsyncGPUReadback error.");
                    _requests.Dequeue();
                }
                else if (request.Request.done)
                {
                    var buffer = request.Request.GetData<Color32>();

                    // The file name has one-second resolution, so a numbered suffix is added when a
                    // file with that name already exists. Files go to the folder above the data folder.
                    string basePath = Path.Combine(Directory.GetParent(Application.dataPath).FullName, "eventRecording_" + DateTime.Now.ToString("yyyy-M-dd--HH-mm-ss"));
                    string path = basePath + ".png";
                    // For example, if name.png and name_1.png exist, the loop moves on to
                    // name_2.png and writes there.
                    for (int i = 1; File.Exists(path); i++)
                    {
                        path = basePath + "_" + i + ".png";
                    }
                    SavePNG(buffer, WIDTH, HEIGHT, path);
                    request.ExportCallback(path);
                    _requests.Dequeue();
                }
                else
                {
                    break;
                }
            }
        }

        public void ExportPNG(Action<string> ExportCallback)
        {
            // Rendering now puts the current frame into _renderTexture before the readback is
            // requested from it.
            _recordingCamera.Render();

            if (_requests.Count < 16)
            {
                _requests.Enqueue(new FrameReadbackRequest(Time.frameCount, Time.time, AsyncGPUReadback.Request(_renderTexture), ExportCallback));
            }
            else
            {
                CCLogger.LogWarning("Too many AsyncGPUReadbackRequests.");
                ExportCallback(null);
            }
        }

        private void SavePNG(NativeArray<Color32> buffer, int width, int height, string path)
        {
            // A temporary CPU texture is used only to encode the raw RGBA pixels. It is destroyed
            // once the file is written.
            var outputTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
            outputTexture.LoadRawTextureData(buffer);

            var bytes = outputTexture.EncodeToPNG();
            File.WriteAllBytes(path, bytes);

            Destroy(outputTexture);
        }

    }
}
