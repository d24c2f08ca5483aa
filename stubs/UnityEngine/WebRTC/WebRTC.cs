// Stand-in for the Unity.WebRTC package (native WebRTC is not rebuilt here): no peer is ever reached.
// Offer/answer and description operations complete at once with an error, a connection stays New until
// closed, data channels never open and sending drops the data.
using System;
using System.Collections;

namespace Unity.WebRTC
{
    /// <summary>Kind of a session description.</summary>
    public enum RTCSdpType { Offer, Pranswer, Answer, Rollback }

    /// <summary>State of a peer connection.</summary>
    public enum RTCPeerConnectionState { New, Connecting, Connected, Disconnected, Failed, Closed }

    /// <summary>State of a data channel.</summary>
    public enum RTCDataChannelState { Connecting, Open, Closing, Closed }

    /// <summary>Kind of an error of a WebRTC operation.</summary>
    public enum RTCErrorType { None, UnsupportedOperation, UnsupportedParameter, InvalidParameter, InvalidRange, SyntaxError, InvalidState, InvalidModification, NetworkError, ResourceExhausted, InternalError, OperationErrorWithData }

    /// <summary>An offer or answer (held as given).</summary>
    public struct RTCSessionDescription
    {
        public RTCSdpType type;
    }

    /// <summary>Error of an operation.</summary>
    public struct RTCError
    {
        public RTCErrorType errorType;
        public string message;
    }

    /// <summary>One STUN/TURN server.</summary>
    public struct RTCIceServer
    {
        public string[] urls;
    }

    /// <summary>Connection settings (held).</summary>
    public struct RTCConfiguration
    {
        public RTCIceServer[] iceServers;
    }

    /// <summary>Data of an ICE candidate.</summary>
    public class RTCIceCandidateInit
    {
        public string candidate;
        public string sdpMid;
        public int? sdpMLineIndex;
    }

    /// <summary>An ICE candidate made from its data.</summary>
    public class RTCIceCandidate : IDisposable
    {
        public RTCIceCandidate(RTCIceCandidateInit init)
        {
            Candidate = init?.candidate;
            SdpMid = init?.sdpMid;
            SdpMLineIndex = init?.sdpMLineIndex;
        }

        public string Candidate { get; }
        public string SdpMid { get; }
        public int? SdpMLineIndex { get; }

        public void Dispose() { }
    }

    /// <summary>Options of a data channel (held).</summary>
    public class RTCDataChannelInit
    {
        public bool? ordered;
        public bool? negotiated;
        public int? id;
    }

    /// <summary>A pollable/yieldable operation; done when created here.</summary>
    public class AsyncOperationBase : IEnumerator
    {
        public bool IsDone { get; protected set; } = true;
        public bool IsError { get; protected set; }
        public RTCError Error { get; protected set; }

        internal void Fail(string what)
        {
            IsError = true;
            Error = new RTCError { errorType = RTCErrorType.NetworkError, message = what + " failed: WebRTC is not available here" };
        }

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !IsDone;
        void IEnumerator.Reset() { }
    }

    /// <summary>Result of CreateOffer/CreateAnswer.</summary>
    public class RTCSessionDescriptionAsyncOperation : AsyncOperationBase
    {
        public RTCSessionDescription Desc { get; internal set; }
    }

    /// <summary>Result of SetLocalDescription/SetRemoteDescription.</summary>
    public class RTCSetSessionDescriptionAsyncOperation : AsyncOperationBase
    {
    }

    public delegate void DelegateOnIceCandidate(RTCIceCandidate candidate);
    public delegate void DelegateOnConnectionStateChange(RTCPeerConnectionState state);
    public delegate void DelegateOnOpen();
    public delegate void DelegateOnClose();
    public delegate void DelegateOnMessage(byte[] bytes);

    /// <summary>A data channel that never opens.</summary>
    public class RTCDataChannel : IDisposable
    {
        internal RTCDataChannel(string label, RTCDataChannelInit init)
        {
            Label = label;
            Id = init?.id ?? 0;
        }

        public DelegateOnOpen OnOpen { get; set; }
        public DelegateOnClose OnClose { get; set; }
        public DelegateOnMessage OnMessage { get; set; }
        public string Label { get; }
        public int Id { get; }
        public RTCDataChannelState ReadyState { get; internal set; } = RTCDataChannelState.Connecting;
        public ulong BufferedAmount => 0;

        /// <summary>No peer: the data is dropped.</summary>
        public void Send(byte[] data) { }

        public void Close()
        {
            if (ReadyState == RTCDataChannelState.Closed)
            {
                return;
            }
            ReadyState = RTCDataChannelState.Closed;
            OnClose?.Invoke();
        }

        public void Dispose() => ReadyState = RTCDataChannelState.Closed;
    }

    /// <summary>A peer connection that never reaches a peer.</summary>
    public class RTCPeerConnection : IDisposable
    {
        private readonly System.Collections.Generic.List<RTCDataChannel> _channels = new System.Collections.Generic.List<RTCDataChannel>();
        public RTCPeerConnection(ref RTCConfiguration configuration) { }

        public DelegateOnIceCandidate OnIceCandidate { get; set; }
        public DelegateOnConnectionStateChange OnConnectionStateChange { get; set; }
        public RTCPeerConnectionState ConnectionState { get; private set; } = RTCPeerConnectionState.New;

        public RTCSessionDescriptionAsyncOperation CreateOffer() => Failed<RTCSessionDescriptionAsyncOperation>("CreateOffer");
        public RTCSessionDescriptionAsyncOperation CreateAnswer() => Failed<RTCSessionDescriptionAsyncOperation>("CreateAnswer");
        public RTCSetSessionDescriptionAsyncOperation SetLocalDescription(ref RTCSessionDescription desc) => Failed<RTCSetSessionDescriptionAsyncOperation>("SetLocalDescription");
        public RTCSetSessionDescriptionAsyncOperation SetRemoteDescription(ref RTCSessionDescription desc) => Failed<RTCSetSessionDescriptionAsyncOperation>("SetRemoteDescription");

        /// <summary>No transport: the candidate is not used.</summary>
        public bool AddIceCandidate(RTCIceCandidate candidate) => false;

        public RTCDataChannel CreateDataChannel(string label, RTCDataChannelInit options = null)
        {
            var channel = new RTCDataChannel(label, options);
            _channels.Add(channel);
            return channel;
        }

        public void Close()
        {
            if (ConnectionState == RTCPeerConnectionState.Closed)
            {
                return;
            }
            foreach (var channel in _channels)
            {
                channel.Close();
            }
            ConnectionState = RTCPeerConnectionState.Closed;
            OnConnectionStateChange?.Invoke(ConnectionState);
        }

        public void Dispose() => Close();

        private static T Failed<T>(string what) where T : AsyncOperationBase, new()
        {
            var op = new T();
            op.Fail(what);
            return op;
        }
    }
}
