// Stand-in for Unity's UnityEngine.Random and LayerMask (the engine is not rebuilt here): a seedable random source, and
// layer names (Unity's built-in ones; a name the project's tag manager would define gets the next free layer).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Seedable random numbers.</summary>
    public static class Random
    {
        private static System.Random _random = new System.Random();
        private static readonly object _lock = new object();

        /// <summary>Int in [min, max) (min if the range is empty).</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            lock (_lock) return _random.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>Bit mask of layers; converts to and from int.</summary>
    [Serializable]
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> _layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        private int m_Mask;

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>Layer index of a name; names outside Unity's built-ins get layers from 8 up on first use.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (_layers)
            {
                if (_layers.TryGetValue(layerName, out int layer)) return layer;
                for (int i = 8; i < 32; i++)
                {
                    if (_layers.ContainsValue(i)) continue;
                    _layers[layerName] = i;
                    return i;
                }
                return -1;
            }
        }

        public static string LayerToName(int layer)
        {
            lock (_layers)
            {
                foreach (KeyValuePair<string, int> kv in _layers)
                    if (kv.Value == layer) return kv.Key;
            }
            return string.Empty;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
