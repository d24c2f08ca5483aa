// Stand-in for Unity's UnityEngine.Animator, AnimationCurve/Keyframe and Gradient (the engine is not rebuilt
// here): curves and gradients evaluate for real on their keys (Hermite segments, linear/fixed colour
// blends); an Animator holds its parameters (no animation clips play).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum GradientMode { Blend, Fixed }

    /// <summary>One key of a curve: time, value and tangents.</summary>
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    /// <summary>A curve of keys evaluated as Hermite segments, clamped at the ends.</summary>
    [Serializable]
    public class AnimationCurve
    {
        private List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get => _keys.ToArray();
            set
            {
                _keys = new List<Keyframe>(value ?? new Keyframe[0]);
                _keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => Linear(timeStart, value, timeEnd, value);

        /// <summary>Adds a key with flat tangents; its index, or -1 if a key already has that time.</summary>
        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));

        public int AddKey(Keyframe key)
        {
            if (_keys.Exists(k => k.time == key.time))
            {
                return -1;
            }
            int i = _keys.FindIndex(k => k.time > key.time);
            i = i < 0 ? _keys.Count : i;
            _keys.Insert(i, key);
            return i;
        }

        public float Evaluate(float time)
        {
            if (_keys.Count == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            var last = _keys[_keys.Count - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (_keys[i].time < time)
            {
                i++;
            }
            var a = _keys[i - 1];
            var b = _keys[i];
            float dt = b.time - a.time;
            if (dt <= 0f)
            {
                return b.value;
            }
            float t = (time - a.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }

    /// <summary>A colour key of a gradient.</summary>
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    /// <summary>An alpha key of a gradient.</summary>
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    /// <summary>Colour and alpha keys evaluated by blending (or holding, in Fixed mode).</summary>
    [Serializable]
    public class Gradient
    {
        private GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientMode mode { get; set; }

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])_colorKeys.Clone();
            set => _colorKeys = Sorted(value, k => k.time);
        }

        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])_alphaKeys.Clone();
            set => _alphaKeys = Sorted(value, k => k.time);
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        private static T[] Sorted<T>(T[] keys, Func<T, float> timeOf)
        {
            var copy = keys == null ? new T[0] : (T[])keys.Clone();
            Array.Sort(copy, (a, b) => timeOf(a).CompareTo(timeOf(b)));
            return copy;
        }
    }

    /// <summary>An animator: its parameters held (no controller or clips run).</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, float> _params = new Dictionary<string, float>();
        private int _ownerId;

        public void SetFloat(string name, float value)
        {
            if (_ownerId != GetInstanceID())
            {
                // A copy made by Instantiate gets its own parameters.
                _params = new Dictionary<string, float>(_params);
                _ownerId = GetInstanceID();
            }
            _params[name] = value;
        }
    }
}
