// Stand-in for Unity's UnityEngine.Graphics, GL, CommandBuffer, ComputeBuffer, LODGroup/LOD, SystemInfo,
// Screen, Resolution and Display (the engine is not rebuilt here): drawing calls draw nothing and keep
// sizes; the screen is a 1920x1080 window whose resolution is held as set.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    /// <summary>A list of draw commands (recorded, never run).</summary>
    public class CommandBuffer : IDisposable
    {
        private readonly List<Renderer> _renderers = new List<Renderer>();

        public string name { get; set; } = "";

        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex = 0, int shaderPass = -1) => _renderers.Add(renderer);
        public void Release() => _renderers.Clear();
        public void Dispose() => Release();
    }
}

namespace UnityEngine
{
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    /// <summary>Drawing into textures: nothing is drawn; targets keep their size.</summary>
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
        public static void SetRandomWriteTarget(int index, ComputeBuffer uav, bool preserveCounterValue = false) { }
    }

    /// <summary>Immediate-mode drawing: calls accepted, nothing drawn.</summary>
    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    /// <summary>A GPU buffer: its data held on the CPU.</summary>
    public sealed class ComputeBuffer : IDisposable
    {
        private Array _data;

        public ComputeBuffer(int count, int stride)
        {
            if (count <= 0 || stride <= 0)
            {
                throw new ArgumentException("ComputeBuffer: count and stride must be positive");
            }
            this.count = count;
            this.stride = stride;
        }

        public int count { get; }
        public int stride { get; }

        public void SetData(Array data) => _data = (Array)data.Clone();

        public void GetData(Array data)
        {
            if (_data != null)
            {
                Array.Copy(_data, data, Math.Min(_data.Length, data.Length));
            }
            else
            {
                Array.Clear(data, 0, data.Length);
            }
        }

        public void Release() => _data = null;
        public void Dispose() => Release();
    }

    /// <summary>One level of detail: its screen height and renderers.</summary>
    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    /// <summary>Levels of detail of an object (held; no level switching without a renderer).</summary>
    public class LODGroup : Component
    {
        private LOD[] _lods = new LOD[0];

        public float size { get; set; } = 1f;
        public Vector3 localReferencePoint { get; set; }

        public void SetLODs(LOD[] lods) => _lods = lods == null ? new LOD[0] : (LOD[])lods.Clone();

        /// <summary>Reference point and size from the renderers' world bounds, in local units.</summary>
        public void RecalculateBounds()
        {
            bool any = false;
            var b = new Bounds();
            foreach (var lod in _lods)
            {
                foreach (var r in lod.renderers ?? new Renderer[0])
                {
                    if (r == null)
                    {
                        continue;
                    }
                    if (!any)
                    {
                        b = r.bounds;
                        any = true;
                    }
                    else
                    {
                        b.Encapsulate(r.bounds);
                    }
                }
            }
            if (!any)
            {
                return;
            }
            var scale = transform.lossyScale;
            float s = Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            localReferencePoint = transform.InverseTransformPoint(b.center);
            size = Mathf.Max(b.size.x, Mathf.Max(b.size.y, b.size.z)) / (s > 0f ? s : 1f);
        }
    }

    /// <summary>Machine information (from the .NET runtime; no graphics device).</summary>
    public sealed class SystemInfo
    {
        public static string graphicsDeviceName => "None";
        public static string processorType => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture + " (" + Environment.ProcessorCount + " threads)";
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    /// <summary>A screen resolution.</summary>
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    /// <summary>The application window: 1920x1080 unless set.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi => 96f;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static bool fullScreen
        {
            get => fullScreenMode != FullScreenMode.Windowed;
            set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }

        public static void SetResolution(int width, int height, bool fullscreen)
            => SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }

    /// <summary>A display: the one 1920x1080 display.</summary>
    public class Display
    {
        public static Display main { get; } = new Display();
        public int systemWidth => 1920;
        public int systemHeight => 1080;
    }
}
