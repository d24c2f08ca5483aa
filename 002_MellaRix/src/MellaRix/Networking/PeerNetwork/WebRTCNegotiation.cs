using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;
using Unity.WebRTC;

namespace MellaRix.Networking.PeerNetwork
{
public class WebRTCNegotiation : IDisposable
{
    public event Action<WebRTCConnection> OnConnectionEstablished = delegate { };

    WebRTCConnection _webRTCConnection;
    RTCConfiguration _configuration = new RTCConfiguration
    {
        iceServers = new[] { new RTCIceServer { urls = new[] { "stun:stun.l.google.com:19302" } } }
    };

    TaskCompletionSource<RTCSessionDescription> _rtcAnswer = new TaskCompletionSource<RTCSessionDescription>();
    Peer _peer;
    List<RTCIceCandidate> _iceCandidates = new List<RTCIceCandidate>();
    bool _fileDataChannelOpen;
    bool _rpcDataChannelOpen;
    RTCIceCandidateInit _candidateInfo;
    Task _offer;

    public WebRTCNegotiation(Peer peer)
    {
        if (peer == null)
        {
            return;
        }

        this._peer = peer;
    }

    /// <summary>
    /// Determines if the local client sends an offer or sends an answer to the peer
    /// </summary>
    public async void NegotiateConnectionAsync()
    {
        // Only the side whose peer ID compares greater than the local ID creates the offer; the
        // other side waits for the offer to arrive and answers it, so exactly one offer is sent
        // per pair.
        if (_peer.SourceID.CompareTo(PeerManager.Instance.LocalPeer.SourceID) == 1)
        {
            await CreateOfferAsync();
        }
    }

    async Task<RTCSessionDescription> SendRTCOffer(Peer targetPeer, RTCSessionDescription offer)
    {
        PeerUtils.SendSessionDescription(targetPeer, PeerManager.Instance.LocalPeer, offer);
        // This awaits an answer that only arrives through OnWebRTCSessionDescriptionReceived; the
        // task source is created once, so a second offer from this instance would get the first
        // answer back immediately.
        return await _rtcAnswer.Task;
    }

    /// <summary>
    /// Creates a WebRTC offer, describes it locally, sends it to the peer via UDP and awaits the peer's WebRTC answer
    /// </summary>
    /// <returns></returns>
    async Task CreateOfferAsync()
    {
        var peerConnection = CreateRTCPeerConnection();

        var offerCreation = peerConnection.CreateOffer();
        // Unity WebRTC operations are polled rather than awaited, so each step yields one frame
        // until IsDone before checking IsError.
        while (!offerCreation.IsDone)
        {
            await Task.Yield();
        }

        if (offerCreation.IsError)
        {
            OnRTCError(offerCreation.Error);
            return;
        }

        var offer = offerCreation.Desc;
        var setOfferOp = peerConnection.SetLocalDescription(ref offer);
        while (!setOfferOp.IsDone)
        {
            await Task.Yield();
        }

        if (setOfferOp.IsError)
        {
            OnRTCError(setOfferOp.Error);
            return;
        }

        // The remote description can only be set after the local offer is in place, so the order
        // of these steps cannot change.
        var answer = await SendRTCOffer(_peer, offer);
        var setAnswerOp = peerConnection.SetRemoteDescription(ref answer);
        while (!setAnswerOp.IsDone)
        {
            await Task.Yield();
        }

        if (setAnswerOp.IsError)
        {
            OnRTCError(setAnswerOp.Error);
            return;
        }

        AddIceCandidates();
    }

	/// <summary>
	/// Receives a WebRTC offer, describes it locally, creates an answer, describes it locally and then sends it to the peer via UDP 
	/// </summary>
	/// <param name="sourcePeer">Peer that sent the initial WebRTC offer</param>
	/// <param name="offer">WebRTC offer from the peer</param>
	/// <returns></returns>
	async Task CreateAnswerAsync(Peer sourcePeer, RTCSessionDescription offer)
	{
		var peerConnection = CreateRTCPeerConnection();

		// The offer must be applied as the remote description before CreateAnswer can produce a
		// matching answer.
		var setOfferOp = peerConnection.SetRemoteDescription(ref offer);
		while (!setOfferOp.IsDone)
		{
			await Task.Yield();
		}

		// An error here is logged but does not stop the answer attempt; CreateAnswer is expected
		// to fail afterwards and return.
		if (setOfferOp.IsError)
		{
			OnRTCError(setOfferOp.Error);
		}
		else
		{
			AddIceCandidates();
		}

		var answerCreation = peerConnection.CreateAnswer();
		while (!answerCreation.IsDone)
		{
			await Task.Yield();
		}

		if (answerCreation.IsError)
		{
			OnRTCError(answerCreation.Error);
			return;
		}

		var answer = answerCreation.Desc;
		var setAnswerOp = peerConnection.SetLocalDescription(ref answer);
		while (!setAnswerOp.IsDone)
		{
			await Task.Yield();
		}

		if (setAnswerOp.IsError)
		{
			OnRTCError(setAnswerOp.Error);
			return;
		}

		PeerUtils.SendSessionDescription(sourcePeer, PeerManager.Instance.LocalPeer, answer);
	}

	/// <summary>
	/// Creates a WebRTC PeerConnection object with two DataChannels: one for file transfer and one for RPC
	/// </summary>
	/// <returns>Created peer connection</returns>
	RTCPeerConnection CreateRTCPeerConnection()
	{
		// Each call builds a fresh connection and replaces _webRTCConnection, so offer and answer
		// paths each own one connection per negotiation.
		var peerConnection = new RTCPeerConnection(ref _configuration)
		{
			OnIceCandidate = OnIceCandidate
		};

		// Negotiated channels with fixed ids are created identically on both sides without an
		// in-band open message; ids 0 and 1 must match on both peers.
		var fileDataChannelInit = new RTCDataChannelInit
		{
			ordered = true,
			negotiated = true,
			id = 0
		};

		var fileDataChannel = peerConnection.CreateDataChannel("File", fileDataChannelInit);
		fileDataChannel.OnOpen = OnFileDataChannelOpened;

		var rpcDataChannelInit = new RTCDataChannelInit
		{
			ordered = true,
			negotiated = true,
			id = 1
		};

		var rpcDataChannel = peerConnection.CreateDataChannel("RPC", rpcDataChannelInit);
		rpcDataChannel.OnOpen = OnRPCDataChannelOpened;

		_webRTCConnection = new WebRTCConnection(_peer, peerConnection, fileDataChannel, rpcDataChannel);
		// Candidates that arrived before any connection existed stay queued and are applied once
		// the remote description is set.

		return peerConnection;
	}

	/// <summary>
	/// Callback method when a new Ice Candidate was gathered
	/// Converts the Ice Candidate to a message and sends it to the peer via UDP
	/// </summary>
	/// <param name="candidate">Gathered Ice candidate</param>
	void OnIceCandidate(RTCIceCandidate candidate)
	{
		_candidateInfo = new RTCIceCandidateInit
		{
			candidate = candidate.Candidate,
			sdpMid = candidate.SdpMid,
			sdpMLineIndex = candidate.SdpMLineIndex - 1
		};

		PeerUtils.SendIceCandidate(_peer, PeerManager.Instance.LocalPeer, _candidateInfo);
	}

	/// <summary>
	/// Callback method when one of the two peers has sent a WebRTC offer or answer
	/// </summary>
	/// <param name="message">Message with the WebRTC session description</param>
	public async void OnWebRTCSessionDescriptionReceived(WebRTCSessionDescriptionMessage message)
	{

		//Validity check, if the WebRTC message is meant for this peer-to-peer connection
		if (message.SourceID != _peer.SourceID)
			return;

		switch (message.SessionDescription.type)
		{
			case RTCSdpType.Offer:
				// The offering peer must already be known to PeerManager; an offer from an unknown
				// ID is dropped.
				var peer = PeerManager.Instance.GetPeer(message.SourceID);
				if (peer == null)
				{
					return;
				}
				await CreateAnswerAsync(peer, message.SessionDescription);
				break;
			case RTCSdpType.Answer:
				// TrySetResult keeps a duplicate answer from throwing; only the first answer
				// completes the pending offer.
				_rtcAnswer.TrySetResult(message.SessionDescription);
				break;
			case RTCSdpType.Pranswer:
				CCLogger.LogWarning("WebRTC " + message.SessionDescription.type + " not supported.");
				break;
			case RTCSdpType.Rollback:
				CCLogger.LogWarning("WebRTC " + message.SessionDescription.type + " not supported.");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Callback method when an Ice candidate was send from the peer
	/// </summary>
	/// <param name="message">Message with the Ice candidate</param>
	public void OnIceCandidateReceived(IceCandidateMessage message)
	{

		if (message.SourceID != _peer.SourceID)
			return;
		var candidateInfo = new RTCIceCandidate(message.IceCandidate);
		// Until CreateRTCPeerConnection runs, incoming candidates are buffered in _iceCandidates
		// instead of being applied.
		if (_webRTCConnection.PeerConnection == null)
		{
			_iceCandidates.Add(candidateInfo);
		}
		else
		{
			_webRTCConnection.PeerConnection.AddIceCandidate(candidateInfo);
		}
	}

	/// <summary>
	/// Adds received Ice candidates to the local peer
	/// </summary>
	void AddIceCandidates()
	{
		foreach (var candidate in _iceCandidates)
		{
			_webRTCConnection.PeerConnection.AddIceCandidate(candidate);
		}
		_iceCandidates.Clear();
	}

	#region Callback methods

	/// <summary>
	/// Callback method when the  peer-to-peer WebRTC connection is established
	/// </summary>
	void ConnectionEstablished()
	{
			//All channel and registered methods initialisation finished -> peer connection can send data
			//Delete callback methods
			_webRTCConnection.FileDataChannel.OnOpen = null;
			// The open callbacks are cleared so a later reopen cannot raise
			// OnConnectionEstablished a second time.
			_webRTCConnection.RPCDataChannel.OnOpen = null;
			_webRTCConnection.PeerConnection.OnIceCandidate = null;

			CCLogger.LogInfo("PEER CONNECTED: " + _peer.PeerName + " / Mac Address :" + _peer.PeerMacAddress);

			OnConnectionEstablished(_webRTCConnection);
	}

	/// <summary>
	/// Callback method when a WebRTC operation failed
	/// </summary>
	/// <param name="error">Error description from WebRTC</param>
	void OnRTCError(RTCError error)
	{
		CCLogger.LogError(error.errorType.ToString() + ": " + error.message);
	}

	/// <summary>
	/// Interface method stub
	/// </summary>
	public void Dispose()
	{
	}

	/// <summary>
	/// Callback method when the  peer-to-peer WebRTC FileChannel is established
	/// </summary>
	void OnFileDataChannelOpened()
	{
		//Peer file data channel open => peer is ready for file exchange
		_fileDataChannelOpen = true;

		//RPC message channel also ready => Call peer established
		if (_rpcDataChannelOpen)
		{
			// Connection counts as established only when both channels are open, whichever of them
			// opens last.
			ConnectionEstablished();
		}
	}

	/// <summary>
	/// Callback method when the  peer-to-peer WebRTC RPCMessageChannel is established
	/// </summary>
	void OnRPCDataChannelOpened()
	{
		//Peer message data channel open => peer is ready for remote procedure calls
		_rpcDataChannelOpen = true;

		// File channel also ready => Call peer established
		if (_fileDataChannelOpen)
		{
			// Mirrors the file channel handler so the order in which the channels open does not
			// matter.
			ConnectionEstablished();
		}
	}
	#endregion
}
}
