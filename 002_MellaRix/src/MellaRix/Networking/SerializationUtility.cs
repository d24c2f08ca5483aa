/*
 * Registers Vector3, Quaternion and Color with protobuf-net's default runtime model, giving each
 * component field a fixed tag. The _initialized flag makes later calls return at once.
 */
using ProtoBuf.Meta;
using UnityEngine;

namespace MellaRix.Networking
{
    /// <summary>
    /// Utility class for Serialization. 
    /// </summary>
    public static class SerializationUtility
    {
        private static bool _initialized;
        
        public static void InitializeRuntimeModel()
        {
            if (_initialized)
            {
                return;
            }
            
            var model = RuntimeTypeModel.Default;
            // The tag numbers form the wire format, so every client must register the same
            // mapping.
            model.Add(typeof(Vector3), false).Add(1,"x").Add(2,"y").Add(3,"z");
            model.Add(typeof(Quaternion), false).Add(1, "x").Add(2, "y").Add(3, "z").Add(4, "w");
            model.Add(typeof(Color), false).Add(1, "r").Add(2, "g").Add(3, "b").Add(4, "a");

            _initialized = true;
        }
    }
}
