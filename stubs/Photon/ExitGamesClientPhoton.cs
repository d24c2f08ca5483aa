// Stand-in for the Photon client library's ExitGames.Client.Photon types that the app names (Photon's cloud is not
// rebuilt): Hashtable, ConnectionProtocol, PeerStateValue and PhotonPeer with its custom type registry. The proxy
// classes of this namespace are 003_ExitGamesClientPhoton's own and are used as they are.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's Hashtable: a dictionary whose indexer answers null for a missing key.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        /// <summary>The value of a key, or null when the key is missing.</summary>
        public new object this[object key]
        {
            get { return TryGetValue(key, out object value) ? value : null; }
            set { base[key] = value; }
        }
    }

    /// <summary>Transport protocols of a Photon connection (held only: nothing goes to a network).</summary>
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
        Tcp = 1,
        WebSocket = 4,
        WebSocketSecure = 5
    }

    /// <summary>States of the low-level peer.</summary>
    public enum PeerStateValue : byte
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 3,
        Disconnecting = 4,
        InitializingApplication = 10
    }

    /// <summary>Turns a registered custom type into bytes.</summary>
    public delegate byte[] SerializeMethod(object customObject);

    /// <summary>Turns bytes back into a registered custom type.</summary>
    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    /// <summary>
    /// The low-level peer: its state, and the registry of custom types. Everything that a client "sends" goes
    /// through <see cref="RoundTrip"/>, so that only what Photon can serialise arrives, as Photon delivers it.
    /// </summary>
    public class PhotonPeer
    {
        private static readonly Dictionary<Type, (byte Code, SerializeMethod Serialize, DeserializeMethod Deserialize)> _customTypes =
            new Dictionary<Type, (byte, SerializeMethod, DeserializeMethod)>();

        /// <summary>The state of the connection.</summary>
        public PeerStateValue PeerState { get; internal set; } = PeerStateValue.Disconnected;

        /// <summary>Registers a custom type with the delegates that write and read it; false if type or code is taken.</summary>
        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            foreach (var entry in _customTypes.Values)
            {
                if (entry.Code == code)
                    return false;
            }

            if (_customTypes.ContainsKey(customType))
                return false;
            _customTypes[customType] = (code, serializeMethod, constructor);
            return true;
        }

        /// <summary>
        /// The value as the receiver gets it: primitives and strings as they are, enums as their underlying value,
        /// arrays and Hashtables copied, registered custom types written and read through their delegates.
        /// Anything else cannot be serialised by Photon and throws.
        /// </summary>
        internal static object RoundTrip(object value)
        {
            if (value == null)
                return null;
            Type type = value.GetType();
            if (value is string || value is bool || value is byte || value is short || value is int || value is long ||
                value is float || value is double)
                return value;
            if (type.IsEnum)
                return Convert.ChangeType(value, Enum.GetUnderlyingType(type));
            if (_customTypes.TryGetValue(type, out var custom))
                return custom.Deserialize(custom.Serialize(value));
            if (value is Array array && array.Rank == 1)
            {
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element.IsEnum ? Enum.GetUnderlyingType(element) : element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(RoundTrip(array.GetValue(i)), i);
                return copy;
            }

            if (value is Hashtable table)
            {
                var copy = new Hashtable();
                foreach (var pair in table)
                    copy[RoundTrip(pair.Key)] = RoundTrip(pair.Value);
                return copy;
            }

            throw new NotSupportedException("cannot serialize(): " + type +
                                            " (not a Photon type; register it with PhotonPeer.RegisterType)");
        }
    }
}
