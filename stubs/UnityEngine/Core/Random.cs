// Stand-in for Unity's UnityEngine.Random and LayerMask (the engine is not rebuilt here): a seedable random source, and
// layer names as the project's layer settings (ProjectSettings/TagManager.asset beside the program) name them.
using System;
using System.IO;
using System.Linq;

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
        /// <summary>The name of each of the 32 layers ("" where none), read once from the project's layer settings.</summary>
        private static readonly string[] _layers = ReadLayerSettings();

        private int m_Mask;

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>Layer index of a name; -1 if the layer settings hold no layer of that name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(_layers, layerName);
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < _layers.Length ? _layers[layer] : string.Empty;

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

        /// <summary>The 32 entries of the "layers:" list of the TagManager.asset beside the program.</summary>
        private static string[] ReadLayerSettings()
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
            return lines.SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith("-"))
                        .Select(l => l.Trim().Substring(1).Trim()).ToArray();
        }
    }
}
