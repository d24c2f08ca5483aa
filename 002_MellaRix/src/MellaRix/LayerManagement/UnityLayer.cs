/*
 * Holds one Unity layer's name, index and manager priority as a serializable value.
 */
using System;
using UnityEngine;

namespace MellaRix.LayerManagement
{

    [Serializable]
    public class UnityLayer
    {
        [SerializeField]
        string _name;
        [SerializeField]
        int _layerIndex;
        [SerializeField]
        int _priority;

        public string Name { get => _name; set => _name = value; }
        public int LayerIndex { get => _layerIndex; set => _layerIndex = value; }
        public int Priority { get => _priority; set => _priority = value; }

        public UnityLayer(string name, int layerIndex, int priority)
        {
            _name = name;
            _layerIndex = layerIndex;
            _priority = priority;
        }

        public override string ToString() => "Layer: " + Name + ", Index: " + LayerIndex + ", Priority: " + Priority;
        /// <summary>
        /// Equality compares only the index, while the hash also mixes in the name, so set lookups
        /// match instances that agree on both.
        /// </summary>
        public override bool Equals(object obj) => _layerIndex == ((UnityLayer)obj)._layerIndex;
        public override int GetHashCode() => _name.GetHashCode() ^ _layerIndex.GetHashCode();


    }
}
