// Stand-in for Unity's UnityEngine.Camera, Light, RenderSettings, DynamicGI and QualitySettings (the engine is not
// rebuilt here): a camera holds its settings and does its projection maths for real (perspective from
// fieldOfView/aspect/near/far, or orthographic, and its transform); rendering draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    /// <summary>Where a command buffer runs in a camera's frame.</summary>
    public enum CameraEvent { BeforeDepthTexture, AfterDepthTexture, BeforeDepthNormalsTexture, AfterDepthNormalsTexture, BeforeGBuffer, AfterGBuffer, BeforeLighting, AfterLighting, BeforeFinalPass, AfterFinalPass, BeforeForwardOpaque, AfterForwardOpaque, BeforeImageEffectsOpaque, AfterImageEffectsOpaque, BeforeSkybox, AfterSkybox, BeforeForwardAlpha, AfterForwardAlpha, BeforeImageEffects, AfterImageEffects, AfterEverything }
}

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum StereoTargetEyeMask { None = 0, Left = 1, Right = 2, Both = 3 }
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3, Rectangle = 3, Disc = 4 }
    public enum LightShadows { None, Hard, Soft }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
    public enum ColorSpace { Uninitialized = -1, Gamma = 0, Linear = 1 }

    /// <summary>A camera: settings held, projection computed, nothing drawn.</summary>
    public class Camera : Behaviour
    {
        private float _aspect = -1f;
        private Dictionary<CameraEvent, List<CommandBuffer>> _buffers = new Dictionary<CameraEvent, List<CommandBuffer>>();

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public StereoTargetEyeMask stereoTargetEye { get; set; } = StereoTargetEyeMask.Both;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Shader replacementShader { get; private set; }

        /// <summary>Width/height ratio: as set, else from the pixel size.</summary>
        public float aspect
        {
            get => _aspect > 0f ? _aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f);
            set => _aspect = value;
        }

        public int pixelWidth => (int)(rect.width * (targetTexture != null ? targetTexture.width : Screen.width));
        public int pixelHeight => (int)(rect.height * (targetTexture != null ? targetTexture.height : Screen.height));
        public Rect pixelRect => new Rect(rect.x * pixelWidth / Math.Max(rect.width, 1e-6f), rect.y * pixelHeight / Math.Max(rect.height, 1e-6f), pixelWidth, pixelHeight);

        /// <summary>The first enabled camera tagged MainCamera (null if none).</summary>
        public static Camera main
        {
            get
            {
                foreach (var cam in allCameras)
                {
                    if (cam.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        /// <summary>The enabled cameras of active objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var cam in FindObjectsOfType<Camera>())
                {
                    if (cam != null && cam.isActiveAndEnabled)
                    {
                        list.Add(cam);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>Copies the settings (and the transform pose) of another camera.</summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture;
            stereoTargetEye = other.stereoTargetEye;
            rect = other.rect;
            _aspect = other._aspect;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        /// <summary>Nothing is drawn: the target keeps its (blank) pixels.</summary>
        public void Render() { }
        /// <summary>
        /// Draws nothing and ignores both arguments, unlike Unity, which renders the camera once
        /// with the given replacement shader.
        /// </summary>
        public void RenderWithShader(Shader shader, string replacementTag) { }
        /// <summary>
        /// Always returns true without drawing, unlike Unity, which renders the faces picked by
        /// faceMask into the cubemap and returns false when that fails.
        /// </summary>
        public bool RenderToCubemap(RenderTexture cubemap, int faceMask = 63) => true;
        public void SetReplacementShader(Shader shader, string replacementTag) => replacementShader = shader;
        public void ResetReplacementShader() => replacementShader = null;

        /// <summary>
        /// The buffer is only stored and never runs, since nothing here renders, unlike Unity,
        /// which executes it at the given point of the camera's frame.
        /// </summary>
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            var list = _buffers.TryGetValue(evt, out var old) ? new List<CommandBuffer>(old) : new List<CommandBuffer>();
            list.Add(buffer);
            _buffers = new Dictionary<CameraEvent, List<CommandBuffer>>(_buffers) { [evt] = list };
        }

        public void RemoveAllCommandBuffers() => _buffers = new Dictionary<CameraEvent, List<CommandBuffer>>();

        /// <summary>Ray from the camera through a screen point (pixels).</summary>
        public Ray ScreenPointToRay(Vector3 pos) => ViewportPointToRay(ScreenToViewport(pos));

        public Ray ViewportPointToRay(Vector3 pos)
        {
            var near = transform.rotation * ViewportToLocal(pos, nearClipPlane);
            return new Ray(transform.position + near, orthographic ? transform.forward : near.normalized);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.rotation * ViewportToLocal(position, position.z);
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewport(position));

        private Vector3 ScreenToViewport(Vector3 pos)
        {
            var r = pixelRect;
            return new Vector3(r.width > 0 ? (pos.x - r.x) / r.width : 0f, r.height > 0 ? (pos.y - r.y) / r.height : 0f, pos.z);
        }

        /// <summary>Camera-space point (z forward) of a viewport point at distance z.</summary>
        private Vector3 ViewportToLocal(Vector3 v, float z)
        {
            float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            float halfW = halfH * aspect;
            return new Vector3((v.x * 2f - 1f) * halfW, (v.y * 2f - 1f) * halfH, z);
        }
    }

    /// <summary>A light: its settings held.</summary>
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public LightRenderMode renderMode { get; set; }
        public int cullingMask { get; set; } = -1;
    }

    /// <summary>Scene render settings (held).</summary>
    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    /// <summary>Global illumination updates (no lighting is computed here).</summary>
    public sealed class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    /// <summary>Quality settings (held).</summary>
    public static class QualitySettings
    {
        /// <summary>
        /// Settable here, unlike Unity, where activeColorSpace is read-only and follows the
        /// project's colour space setting.
        /// </summary>
        public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Linear;
    }
}
