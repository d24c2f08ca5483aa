/*
 * Sends the local Leap hands over Photon and replays remote hands as a smoothed Leap frame. On the
 * client that owns the PhotonView, OnPhotonSerializeView encodes each tracked hand as a VectorHand
 * and packs all of them into one byte array. On other clients the received bytes become
 * _targetFrame and the previous target is kept in _lastFrame. FixedUpdate then dispatches
 * _interpolatedFrame, blended between the two, to Leap listeners. The first valid packet also
 * activates the child hand models.
 */
using MellaRix.VRInput;
using Leap;
using Leap.Unity;
using Leap.Unity.Encoding;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Profiling;

namespace MellaRix.Networking
{
    [RequireComponent(typeof(PhotonView))]
    public class PunLeapProvider : LeapProvider, IPunObservable
    {
        /// <summary>
        /// Scratch encoder reused for sending, decoding and as the lerp start; its numBytesRequired
        /// sets the per-hand block size.
        /// </summary>
        private VectorHand _vHand = new VectorHand();
        private VectorHand _targetHand = new VectorHand();
        private VectorHand _interpolatedHand = new VectorHand();
        /// <summary>
        /// Returned as both CurrentFrame and CurrentFixedFrame and rebuilt in FixedUpdate.
        /// </summary>
        private Frame _interpolatedFrame = new Frame();
        private Frame _targetFrame = new Frame();
        private Frame _lastFrame = new Frame();

        private PhotonView _photonView;
        /// <summary>
        /// Increments once per received packet, giving each target frame a distinct Id.
        /// </summary>
        private long _idCounter;

        private bool _isInstantiateHand;

        public override Frame CurrentFrame
        {
            get { return _interpolatedFrame; }
        }

        public override Frame CurrentFixedFrame
        {
            get { return _interpolatedFrame; }
        }

        protected void Start()
        {
            _photonView = GetComponent<PhotonView>();
            _isInstantiateHand = false;
        }

        protected virtual void FixedUpdate()
        {
            if (!_photonView.IsMine)
            {
                // The dispatched frame is the one interpolated on the previous FixedUpdate, so
                // listeners see it one fixed step late.
                DispatchUpdateFrameEvent(CurrentFrame);
                InterpolateFrame();
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // 1. HandVector 인스턴스화
                // 2. 바이트 배열 만들기

                // 서버로 보내기

                Hand[] toHands = CurrentTrackedDataProvider.GetHands();

                // With no hands from the tracked-data provider, nothing is sent this tick.
                if (toHands == null)
                {
                    return;
                }

                int startIndex = 0;

                // Each hand gets one fixed-size block, e.g. two hands give 2 × numBytesRequired
                // bytes; FillBytes advances startIndex, so the blocks are contiguous.
                byte[] bytes = new byte[_vHand.numBytesRequired * toHands.Length];

                for (int i = 0; i < toHands.Length; i++)
                {
                    _vHand.Encode(toHands[i]);

                    _vHand.FillBytes(bytes, ref startIndex);
                }

                stream.SendNext(bytes);
            }
            else
            {
                // 문제가 생기면 바로 종료
                object receiveData = stream.ReceiveNext();

                byte[] receiveBytes = receiveData as byte[];

                // A packet that is not a byte array, or is not a whole number of hand blocks, is
                // dropped and both frames stay unchanged.
                if (receiveBytes == null || receiveBytes.Length % _vHand.numBytesRequired != 0)
                {
                    return;
                }

                // The copy is made before DeserializeFrame overwrites the target, so the pair
                // covers the last two packets.
                _lastFrame.CopyFrom(_targetFrame);

                DeserializeFrame(receiveBytes);

                InstantiateHand();
            }
        }

        // 인식된 손을 생성시킴
        private void InstantiateHand()
        {
            // Scans until at least one child HandModel has been activated; later packets skip the
            // scan.
            if (!_isInstantiateHand)
            {
                int handCount = transform.childCount;

                for (int i = 0; i < handCount; i++)
                {
                    HandModel handModel = transform.GetChild(i).GetComponent<HandModel>();
                    if (handModel != null)
                    {
                        handModel.gameObject.SetActive(true);
                        _isInstantiateHand = true;
                    }
                }
            }
        }

        private void DeserializeFrame(byte[] data)
        {
            // 네트워크에서 수신한 정보로 프레임을 갱신

            // 1. 수신해온 값에서 손의 개수 계산

            // 한 프레임 정보를 Vector Hand로부터 만들어서 resize 후에 값을 채워주기
            _targetFrame.Id = _idCounter++;
            // The timestamp is the server time at arrival, not at sending; InterpolateHand uses it
            // for the packet interval and the packet's age.
            _targetFrame.Timestamp = PhotonNetwork.ServerTimestamp;
            _targetFrame.CurrentFramesPerSecond = PhotonNetwork.SendRate;

            // The length was already checked to be a multiple of the block size, so this division
            // is exact.
            int handCount = data.Length / _vHand.numBytesRequired;

            _targetFrame.ResizeHandList(handCount);

            int startIndex = 0;

            for (int i = 0; i < handCount && i < _targetFrame.Hands.Count; i++)
            {
                _vHand.ReadBytes(data, ref startIndex);
                _vHand.Decode(_targetFrame.Hands[i]);
            }
        }

        // Target Frame 방향으로 Last Frame이 움직이도록 Interpolated Frame을 Lerp
        private void InterpolateFrame()
        {
            GetHand(_targetFrame, out Hand targetLeftHand, out Hand targetRightHand);
            GetHand(_lastFrame, out Hand lastLeftHand, out Hand lastRightHand);

            // At most one left and one right hand are counted, so any extra hands in the packet
            // are not shown.
            int handCount = (targetLeftHand != null ? 1 : 0)
                          + (targetRightHand != null ? 1 : 0);

            _interpolatedFrame.ResizeHandList(handCount);

            int i = 0;
            // 두 손의 정보를 Interpolated Frame 정보로 만들기
            InterpolateHand(targetLeftHand, lastLeftHand, ref i);
            InterpolateHand(targetRightHand, lastRightHand, ref i);
        }

        // interpolatedFrame를 채우는 두 손 중 한 손의 정보를 보간
        private void InterpolateHand(Hand targetHand, Hand lastHand, ref int i)
        {
            if (targetHand == null)
            {
                return;
            }

            if (lastHand != null)
            {
                _vHand.Encode(lastHand);
                _targetHand.Encode(targetHand);

                // Example: packets arriving 100 ms apart, with 50 ms since the latest, give a
                // factor of 0.5; InverseLerp clamps to 1, so past 100 ms the target hand is shown
                // unchanged.
                int framePeriod = (int)(_targetFrame.Timestamp - _lastFrame.Timestamp);
                int frameDelay = PhotonNetwork.ServerTimestamp - (int)_targetFrame.Timestamp;

                float interpolationFactor = Mathf.InverseLerp(0, framePeriod, frameDelay);

                _interpolatedHand.FillLerped(_vHand, _targetHand, interpolationFactor);
                _interpolatedHand.Decode(_interpolatedFrame.Hands[i]);
            }
            else
            {
                // With no previous hand of that side, the target hand is copied without blending.
                _interpolatedFrame.Hands[i].CopyFrom(targetHand);
            }

            // The index advances only for a hand that is present, so the interpolated slots fill
            // in left-then-right order.
            i++;
        }

        // Frame 객체로부터 왼손, 오른손 정보를 분리
        private void GetHand(Frame frame, out Hand leftHand, out Hand rightHand)
        {
            // When the frame holds several hands of one side, the first of each side is used.
            leftHand = null;
            rightHand = null;

            for (int i = 0; i < frame.Hands.Count; i++)
            {
                // 아직 왼손을 찾지 못했다면 저장
                if (leftHand == null && frame.Hands[i].IsLeft)
                {
                    leftHand = frame.Hands[i];
                }

                // 아직 오른손을 찾지 못했다면 저장
                if (rightHand == null && frame.Hands[i].IsRight)
                {
                    rightHand = frame.Hands[i];
                }
            }
        }
    }
}
