/*
 * Defines the JSON signaling messages that peers exchange over UDP. A shared header holds the
 * type, the source and destination IDs, the peer description and the status, and subclasses add a
 * file path, an ICE candidate or a session description. Newtonsoft.Json writes the header
 * properties under short keys, and ToBytes encodes the result as UTF-8. Receivers attach the
 * sender's endpoint with SetSourceEndPoint, and SourcePeer looks the sender up in PeerManager on
 * each access.
 */
using System;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Unity.WebRTC;
using UnityEngine.SceneManagement;

namespace MellaRix.Networking.PeerNetwork
{
    public class Message
    {
        /// <summary>
        /// Without a string enum converter, Newtonsoft writes MessageType as a number, so both ends
        /// must agree on the enum values.
        /// </summary>
        [JsonProperty("T")]
        public virtual MessageType Type { get; set; }

        [JsonProperty("S")]
        public virtual Guid SourceID { get; set; }

        [JsonProperty("D")]
        public virtual Guid DestinationID { get; set; }

        [JsonProperty("N")]
        public virtual string Name { get; set; }

        [JsonProperty("De")]
        public virtual string Device { get; set; }

        [JsonProperty("I")]
        public virtual string MacID { get; set; }

        [JsonProperty("Cc")]
        public virtual bool IsInCoop { get; set; }

        [JsonProperty("Cf")]
        public virtual bool IsCoopFile { get; set; }

        [JsonProperty("Sta")]
        public virtual PeerStatus Status { get; set; }

        [JsonProperty("Sa")]
        public virtual float StayAlive { get; set; }

        /// <summary>
        /// Excluded from the JSON, so it is unset until the receiver calls SetSourceEndPoint.
        /// </summary>
        [JsonIgnore]
        public IPEndPoint SourceEndPoint { get; private set; }

        /// <summary>
        /// This is looked up on every read, and it can return a different peer, or none, as
        /// PeerManager changes.
        /// </summary>
        [JsonIgnore]
        public Peer SourcePeer { get { return Singleton<PeerManager>.Instance.GetPeer(SourceID); } }

        /// <summary>
        /// Guid.Empty as the destination marks a message for all peers.
        /// </summary>
        [JsonIgnore]
        public bool IsBroadCastMessage { get { return DestinationID.Equals(Guid.Empty); } }

        public Message() { }

        public Message(MessageType type, Guid source, Guid destination, string name, float stayAlive, string device,string id, bool isInCoop,bool isCoopFile, PeerStatus status)
        {
            // Delegates to SetData so that an existing instance can be refilled with the same
            // field assignments.
            SetData(type, source, destination, name, stayAlive, device, id, isInCoop,isCoopFile, status);
        }


        public void SetData(MessageType type, Guid source, Guid destination, string name, float stayAlive, string device, string id, bool isInCoop, bool isCoopFile, PeerStatus status)
        {
            Type = type;
            SourceID = source;
            DestinationID = destination;
            Name = name;
            Device = device;
            MacID = id;
            Status = status;
            IsInCoop = isInCoop;
            IsCoopFile = isCoopFile;
            StayAlive = stayAlive;
        }

        public byte[] ToBytes()
        {
            var json = JsonConvert.SerializeObject(this, Formatting.None);
            return Encoding.UTF8.GetBytes(json);
        }

        public void SetSourceEndPoint(IPEndPoint endpoint)
        {
            SourceEndPoint = endpoint;
        }

        public override string ToString()
        {
            // Omits status, stay-alive and the coop flags.
            return string.Format("Type: {0}, Source: {1}, Destination: {2}, Name: {3},Devices:{4}, ID: {5}", Type, SourceID, DestinationID, Name, Device, MacID);
        }

        public enum MessageType
        {
            /// <summary>
            /// Values run from 0 to 2 in order, and FilePath is fixed at 32, so inserting a member
            /// before IceCandidate would shift the numbers sent on the wire.
            /// </summary>
            Signaling,
            WebRTCSessionDescription,
            IceCandidate,
            FilePath = 32
        }
    }

    class FilePathMessage : Message
    {
        /// <summary>
        /// The JsonProperty attribute lets Newtonsoft set this property through its private setter
        /// during deserialization; the same applies to the ICE and SDP payloads below.
        /// </summary>
        [JsonProperty("FQPN")]
        public string FilePath { get; private set; }

        public FilePathMessage() { }

        public FilePathMessage(
            MessageType type,
            Guid source,
            Guid destination,
            string filePath,
            string name, float stayAlive, string device, string id, bool isInCoop, bool isCoopFile, PeerStatus status) : base(type, source, destination, name, stayAlive, device, id, isInCoop, isCoopFile, status)
        {

            FilePath = filePath;
        }
    }

    public class IceCandidateMessage : Message
    {
        [JsonProperty("ICE")]
        public RTCIceCandidateInit IceCandidate { get; private set; }

        public IceCandidateMessage() { }

        public IceCandidateMessage(
            MessageType type,
            Guid source,
            Guid destination,
            string name, float stayAlive, string device, string id, bool isIsCoop,bool isCoopFile, PeerStatus status,
            RTCIceCandidateInit iceCandidate) : base(type, source, destination, name, stayAlive, device, id, isIsCoop, isCoopFile, status)
        {
            IceCandidate = iceCandidate;
        }


    }

    public class SignalingMessage : Message
    {
        /// <summary>
        /// Adds no fields; the type alone separates it from the base Message.
        /// </summary>
        public SignalingMessage() { }

        public SignalingMessage(MessageType type, Guid source, Guid destination, string name, float stayAlive, string device, string id, bool isInCoop, bool isCoopFile, PeerStatus status) : base(type, source, destination, name, stayAlive, device, id, isInCoop, isCoopFile, status) { }
    }

    public class WebRTCSessionDescriptionMessage : Message
    {
        [JsonProperty("SDP")]
        public RTCSessionDescription SessionDescription { get; private set; }

        /// <summary>
        /// The parameterless constructor is used when deserializing; SessionDescription is then
        /// filled from the SDP key.
        /// </summary>
        public WebRTCSessionDescriptionMessage() { }

        public WebRTCSessionDescriptionMessage(
            MessageType type,
            Guid source,
            Guid destination,
            string name, float stayAlive, string device, string id, bool isinCoop,bool isCoopFile, PeerStatus status,
            RTCSessionDescription sessionDescription) : base(type, source, destination, name, stayAlive, device, id, isinCoop, isCoopFile, status)
        {
            SessionDescription = sessionDescription;
        }
    }
}
