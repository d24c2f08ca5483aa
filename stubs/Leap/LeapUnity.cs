// Stand-in for the Leap Motion Unity modules core (namespace Leap.Unity; a device SDK, not rebuilt):
// Chirality, the providers (no device: frames have no hands), the static Hands helpers, the hand
// models, PinchDetector/ExtendedFingerDetector, ReadonlyHashSet<T>, the static Pool<T> (working)
// and the Leap/Unity conversion extensions.
using System;
using System.Collections;
using System.Collections.Generic;
using Leap;
using UnityEngine;
using UnityEngine.Events;

namespace Leap.Unity
{
    /// <summary>Which hand.</summary>
    public enum Chirality
    {
        Left,
        Right,
    }

    /// <summary>Conversions between Leap and Unity types, and vector helpers.</summary>
    public static class UnityVectorExtension
    {
        public static Vector3 ToVector3(this Vector v)
        {
            return new Vector3(v.x, v.y, v.z);
        }

        public static Quaternion ToQuaternion(this LeapQuaternion q)
        {
            return new Quaternion(q.x, q.y, q.z, q.w);
        }

        public static Vector ToVector(this Vector3 v)
        {
            return new Vector(v.x, v.y, v.z);
        }

        public static LeapQuaternion ToLeapQuaternion(this Quaternion q)
        {
            return new LeapQuaternion(q.x, q.y, q.z, q.w);
        }

        /// <summary>The quaternion scaled to unit length.</summary>
        public static Quaternion ToNormalized(this Quaternion q)
        {
            float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return m > 0f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : Quaternion.identity;
        }

        /// <summary>The largest component.</summary>
        public static float CompMax(this Vector3 v)
        {
            return Mathf.Max(v.x, Mathf.Max(v.y, v.z));
        }
    }

    /// <summary>Source of tracking frames.</summary>
    public abstract class LeapProvider : MonoBehaviour
    {
        /// <summary>Raised by DispatchUpdateFrameEvent.</summary>
        public event Action<Frame> OnUpdateFrame;

        /// <summary>Raised by DispatchFixedFrameEvent.</summary>
        public event Action<Frame> OnFixedFrame;

        public abstract Frame CurrentFrame { get; }

        public abstract Frame CurrentFixedFrame { get; }

        protected void DispatchUpdateFrameEvent(Frame frame)
        {
            OnUpdateFrame?.Invoke(frame);
        }

        protected void DispatchFixedFrameEvent(Frame frame)
        {
            OnFixedFrame?.Invoke(frame);
        }
    }

    /// <summary>Leap provider for a head-mounted device: no device is connected, frames are empty.</summary>
    public class LeapXRServiceProvider : LeapProvider
    {
        private readonly Frame _frame = new Frame();

        public override Frame CurrentFrame => _frame;

        public override Frame CurrentFixedFrame => _frame;

        /// <summary>Always false: no Leap device.</summary>
        public bool IsConnected()
        {
            return false;
        }
    }

    /// <summary>Static access to the current hands of Hands.Provider.</summary>
    public static class Hands
    {
        private static LeapProvider _provider;

        /// <summary>The provider read by the helpers (the first LeapProvider in the scene if unset).</summary>
        public static LeapProvider Provider
        {
            get
            {
                if (_provider == null)
                {
                    _provider = UnityEngine.Object.FindObjectOfType<LeapProvider>();
                }
                return _provider;
            }
            set { _provider = value; }
        }

        public static Hand LeftHand => Get(Chirality.Left);

        public static Hand RightHand => Get(Chirality.Right);

        /// <summary>The current hand of that side, or null.</summary>
        private static Hand Get(Chirality chirality)
        {
            LeapProvider provider = Provider;
            if (provider == null || provider.CurrentFrame == null)
            {
                return null;
            }
            return provider.CurrentFrame.GetHand(chirality);
        }

        /// <summary>The palm position and rotation (identity pose for no hand).</summary>
        public static Pose GetPalmPose(Hand hand)
        {
            if (hand == null)
            {
                return new Pose(Vector3.zero, Quaternion.identity);
            }
            return new Pose(hand.PalmPosition.ToVector3(), hand.Rotation.ToQuaternion());
        }

        /// <summary>The palm normal direction.</summary>
        public static Vector3 PalmarAxis(Hand hand)
        {
            return hand == null ? Vector3.down : hand.Rotation.ToQuaternion() * Vector3.down;
        }

        /// <summary>The point between thumb tip and index tip.</summary>
        public static Vector3 GetPredictedPinchPosition(Hand hand)
        {
            if (hand == null)
            {
                return Vector3.zero;
            }
            return (hand.GetThumb().TipPosition.ToVector3() + hand.GetIndex().TipPosition.ToVector3()) * 0.5f;
        }

        /// <summary>A ray from the head-side shoulder through the pinch point.</summary>
        public static Ray HandRay(Hand hand, Transform headTransform)
        {
            Vector3 pinch = GetPredictedPinchPosition(hand);
            Vector3 origin = headTransform != null ? headTransform.position : Vector3.zero;
            Vector3 direction = pinch - origin;
            return new Ray(pinch, direction.sqrMagnitude > 0 ? direction.normalized : Vector3.forward);
        }
    }

    /// <summary>Base of all hand models (none follows a hand here).</summary>
    public abstract class HandModelBase : MonoBehaviour
    {
        /// <summary>Raised when the model stops following a hand (never here).</summary>
        public event Action OnFinish;

        public abstract Chirality Handedness { get; set; }

        /// <summary>True while a hand drives the model (never here).</summary>
        public bool IsTracked { get; protected set; }
    }

    /// <summary>A finger of a hand model: its bone transforms from the wrist outwards.</summary>
    public class FingerModel : MonoBehaviour
    {
        public Finger.FingerType fingerType = Finger.FingerType.TYPE_INDEX;
        public Transform[] bones = new Transform[4];
    }

    /// <summary>A hand model with palm and finger transforms.</summary>
    public class HandModel : HandModelBase
    {
        [SerializeField]
        private Chirality handedness;

        public FingerModel[] fingers = new FingerModel[5];
        public Transform palm;

        public override Chirality Handedness
        {
            get { return handedness; }
            set { handedness = value; }
        }
    }

    /// <summary>A hand model built from bone objects.</summary>
    public class SkeletalHand : HandModel
    {
    }

    /// <summary>A finger of a skeletal hand.</summary>
    public class SkeletalFinger : FingerModel
    {
    }

    /// <summary>Holds the hand models of a provider.</summary>
    public class HandModelManager : MonoBehaviour
    {
        public LeapProvider leapProvider;
    }

    /// <summary>Detects a pinch of one hand model (none here: no hand is tracked).</summary>
    public class PinchDetector : MonoBehaviour
    {
        public HandModelBase HandModel;
        public bool ControlsTransform = true;

        protected int _lastUpdateFrame = -1;
        protected bool _didChange;
        protected bool _isActive;
        protected float _distance;
        protected float _lastDistance;
        protected Vector3 _position;
        protected Vector3 _lastPosition;
        protected Vector3 _direction = Vector3.forward;
        protected Vector3 _lastDirection = Vector3.forward;
        protected Vector3 _normal = Vector3.up;
        protected Vector3 _lastNormal = Vector3.up;
        protected Quaternion _rotation = Quaternion.identity;
        protected Quaternion _lastRotation = Quaternion.identity;

        public bool IsActive => _isActive;

        public bool DidChangeFromLastFrame
        {
            get
            {
                ensureUpToDate();
                return _didChange;
            }
        }

        public bool DidStartPinch => DidChangeFromLastFrame && _isActive;

        public bool DidEndPinch => DidChangeFromLastFrame && !_isActive;

        public Vector3 Position
        {
            get
            {
                ensureUpToDate();
                return _position;
            }
        }

        public float Distance
        {
            get
            {
                ensureUpToDate();
                return _distance;
            }
        }

        protected virtual void Update()
        {
            ensureUpToDate();
        }

        /// <summary>Updates the state once per frame; with no hand the pinch ends.</summary>
        protected virtual void ensureUpToDate()
        {
            if (Time.frameCount == _lastUpdateFrame)
            {
                return;
            }
            _lastUpdateFrame = Time.frameCount;
            _didChange = false;
            if (_isActive)
            {
                changeState(false);
            }
        }

        /// <summary>Sets the active state and marks the change.</summary>
        protected virtual void changeState(bool shouldBeActive)
        {
            _didChange |= _isActive != shouldBeActive;
            _isActive = shouldBeActive;
        }
    }

    /// <summary>Detects extended fingers of a hand model (none here: no hand is tracked).</summary>
    public class ExtendedFingerDetector : MonoBehaviour
    {
        public HandModelBase HandModel;
    }

    /// <summary>A read-only view of a HashSet.</summary>
    public struct ReadonlyHashSet<T> : IEnumerable<T>
    {
        private readonly HashSet<T> _set;

        public ReadonlyHashSet(HashSet<T> set)
        {
            _set = set;
        }

        public int Count => _set == null ? 0 : _set.Count;

        public HashSet<T>.Enumerator GetEnumerator()
        {
            return (_set ?? new HashSet<T>()).GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public static implicit operator ReadonlyHashSet<T>(HashSet<T> set)
        {
            return new ReadonlyHashSet<T>(set);
        }
    }

    /// <summary>A static pool of reusable objects; collections are cleared when recycled.</summary>
    public static class Pool<T> where T : new()
    {
        private static readonly Stack<T> _pool = new Stack<T>();

        /// <summary>A pooled object, or a new one when the pool is empty.</summary>
        public static T Spawn()
        {
            lock (_pool)
            {
                return _pool.Count > 0 ? _pool.Pop() : new T();
            }
        }

        /// <summary>Returns an object to the pool.</summary>
        public static void Recycle(T value)
        {
            if (value is IList list)
            {
                list.Clear();
            }
            else if (value is IDictionary dictionary)
            {
                dictionary.Clear();
            }
            lock (_pool)
            {
                _pool.Push(value);
            }
        }
    }
}

namespace Leap.Unity.Attributes
{
    /// <summary>Shows an enum field as flags in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumFlags : PropertyAttribute
    {
    }
}

namespace Leap.Unity.Attachments
{
    /// <summary>Attachment points that follow one hand (no hand is tracked here).</summary>
    public class AttachmentHand : MonoBehaviour
    {
        public Chirality chirality;
    }
}

namespace Leap.Unity.InputModule
{
    /// <summary>Leap hand input for Unity UI (no hand ever points or clicks here).</summary>
    public class LeapInputModule : UnityEngine.EventSystems.BaseInputModule
    {
        /// <summary>The provider the module reads hands from.</summary>
        public LeapProvider LeapDataProvider;

        /// <summary>Raised with the pointer position on a click.</summary>
        public UnityEvent<Vector3> onClickDown = new UnityEvent<Vector3>();

        public override void Process()
        {
        }
    }
}

namespace Leap.Unity.Query
{
    /// <summary>Placeholder of the Leap query namespace (nothing of it is called).</summary>
    public static class QueryPlaceholder
    {
    }
}

namespace Leap.Unity.Infix
{
    /// <summary>Placeholder of the Leap infix namespace (nothing of it is called).</summary>
    public static class InfixPlaceholder
    {
    }
}

namespace Leap.Unity.Preview
{
    /// <summary>Placeholder of the Leap preview namespace (nothing of it is called).</summary>
    public static class PreviewPlaceholder
    {
    }
}
