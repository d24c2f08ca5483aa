// Stand-in for Unity's UnityEngine.Time (the engine is not rebuilt here): frame and fixed-step clocks, advanced by the
// frame loop (StandIn.EngineLoop) with the delta time the host gives.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>Engine clocks.</summary>
    public static class Time
    {
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        private static float _time;
        private static float _deltaTime;
        private static float _fixedTime;
        private static bool _inFixed;
        /// <summary>
        /// Unity exposes the time since the last level load as timeSinceLevelLoad. This stub
        /// records that moment through MarkLevelLoad but has no property that reads it.
        /// </summary>
        private static float _levelLoadTime;
        private static volatile int _frameCount;

        /// <summary>Scaled seconds since the start (the fixed clock while in FixedUpdate).</summary>
        public static float time => _inFixed ? _fixedTime : _time;
        public static float deltaTime => _inFixed ? fixedDeltaTime : _deltaTime;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime => _fixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => _frameCount;
        public static float realtimeSinceStartup => (float)_clock.Elapsed.TotalSeconds;

        internal static void BeginFrame(float unscaledDelta)
        {
            _frameCount++;
            unscaledDeltaTime = unscaledDelta;
            unscaledTime += unscaledDelta;
            _deltaTime = Math.Min(unscaledDelta, maximumDeltaTime) * timeScale;
            _time += _deltaTime;
        }

        internal static void BeginFixed()
        {
            _fixedTime += fixedDeltaTime;
            _inFixed = true;
        }

        internal static void EndFixed() => _inFixed = false;

        internal static void SyncFixed() => _fixedTime = Math.Max(_fixedTime, _time - fixedDeltaTime);

        internal static void MarkLevelLoad() => _levelLoadTime = _time;

        internal static void Reset()
        {
            _time = _deltaTime = _fixedTime = _levelLoadTime = 0f;
            unscaledTime = unscaledDeltaTime = 0f;
            _inFixed = false;
            _frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
