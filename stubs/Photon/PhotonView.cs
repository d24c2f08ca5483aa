// Stand-in for Photon PUN (Photon's cloud is not rebuilt): PhotonView and its RPCs, delivered to the [PunRPC] methods
// of the components on the view's GameObject on this machine, with PhotonMessageInfo, PhotonStream, the observer
// and instantiation interfaces, and MonoBehaviourPun.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Marks a method that RPCs may call.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    /// <summary>Who receives an RPC.</summary>
    public enum RpcTarget
    {
        All,
        Others,
        MasterClient,
        AllBuffered,
        OthersBuffered,
        AllViaServer,
        AllBufferedViaServer
    }

    /// <summary>Who sent a message, when, and to which view.</summary>
    public struct PhotonMessageInfo
    {
        private readonly int _timeInt;

        /// <summary>The sending player.</summary>
        public readonly Player Sender;

        /// <summary>The view the message is for.</summary>
        public readonly PhotonView photonView;

        public PhotonMessageInfo(Player player, int timestamp, PhotonView view)
        {
            Sender = player;
            _timeInt = timestamp;
            photonView = view;
        }

        /// <summary>The server time of sending, in seconds.</summary>
        public double SentServerTime => (uint)_timeInt / 1000.0;
    }

    /// <summary>The stream of an OnPhotonSerializeView call: written by the owner, read by the others.</summary>
    public class PhotonStream
    {
        private readonly List<object> _data;
        private int _readIndex;

        /// <summary>Whether this client writes the stream.</summary>
        public bool IsWriting { get; }

        /// <summary>Whether this client reads the stream.</summary>
        public bool IsReading => !IsWriting;

        /// <summary>How many values the stream holds.</summary>
        public int Count => _data.Count;

        /// <summary>Adds a value to a written stream.</summary>
        public void SendNext(object obj)
        {
            if (!IsWriting)
            {
                Debug.LogError("Error: you cannot write/send to this stream as it is read-only.");
                return;
            }

            _data.Add(obj);
        }

        /// <summary>Reads the next value of a read stream.</summary>
        public object ReceiveNext()
        {
            if (IsWriting)
            {
                Debug.LogError("Error: you cannot read this stream that you are writing!");
                return null;
            }

            return _data[_readIndex++];
        }
    }

    /// <summary>A component whose state a PhotonView synchronises.</summary>
    public interface IPunObservable
    {
    }

    /// <summary>Called on the components of an object made by PhotonNetwork.Instantiate.</summary>
    public interface IPunInstantiateMagicCallback
    {
        void OnPhotonInstantiate(PhotonMessageInfo info);
    }

    /// <summary>
    /// Identifies an object across the network. A view placed in a scene is a room view (owner 0, controlled by
    /// the master client) and gets its ViewID when it wakes, as the editor would give it one; PhotonNetwork.Instantiate
    /// gives a view its owner and ViewID.
    /// </summary>
    public class PhotonView : MonoBehaviour
    {
        private const int MaxViewIds = 1000;
        private static readonly Dictionary<int, PhotonView> _views = new Dictionary<int, PhotonView>();
        private static readonly Dictionary<Type, MethodInfo[]> _rpcMethods = new Dictionary<Type, MethodInfo[]>();

        [NonSerialized] private int _viewId;
        [NonSerialized] private int _ownerActorNr;

        /// <summary>The view's network id.</summary>
        public int ViewID
        {
            get { return _viewId; }
            set
            {
                if (_views.TryGetValue(_viewId, out PhotonView old) && ReferenceEquals(old, this))
                    _views.Remove(_viewId);
                _viewId = value;
                if (value != 0)
                    _views[value] = this;
            }
        }

        /// <summary>The data passed to PhotonNetwork.Instantiate.</summary>
        public object[] InstantiationData { get; set; }

        /// <summary>The interest group of the view.</summary>
        public byte Group { get; set; }

        /// <summary>The owner's actor number (0 for a room view).</summary>
        public int OwnerActorNr => _ownerActorNr;

        /// <summary>Whether the room owns this view (a scene object).</summary>
        public bool IsRoomView => _ownerActorNr == 0;

        /// <summary>The controller's actor number: the owner, or the master client for a room view.</summary>
        public int ControllerActorNr => IsRoomView ? PhotonNetwork.MasterClient?.ActorNumber ?? 0 : _ownerActorNr;

        /// <summary>Whether this client controls the view.</summary>
        public bool IsMine => IsRoomView ? PhotonNetwork.IsMasterClient : _ownerActorNr == PhotonNetwork.LocalPlayer.ActorNumber;

        /// <summary>Calls an RPC on this view for a group of players.</summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            PhotonNetwork.RpcSend(this, methodName, target, null, parameters);
        }

        /// <summary>Calls an RPC on this view for one player.</summary>
        public void RPC(string methodName, Player targetPlayer, params object[] parameters)
        {
            PhotonNetwork.RpcSend(this, methodName, null, targetPlayer, parameters);
        }

        /// <summary>Makes this an instantiated view of an owner.</summary>
        internal void SetUpInstantiated(int ownerActorNr, object[] data, byte group)
        {
            _ownerActorNr = ownerActorNr;
            InstantiationData = data;
            Group = group;
            ViewID = AllocateViewId(ownerActorNr);
        }

        /// <summary>
        /// Runs an RPC on every component of this GameObject that has a [PunRPC] method of that name taking these
        /// arguments (and a PhotonMessageInfo last, if declared).
        /// </summary>
        internal void ExecuteRpc(string methodName, object[] args, Player sender, int timestamp)
        {
            var info = new PhotonMessageInfo(sender, timestamp, this);
            bool nameFound = false;
            bool called = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour == null)
                    continue;
                foreach (MethodInfo method in RpcMethods(behaviour.GetType()))
                {
                    if (method.Name != methodName)
                        continue;
                    nameFound = true;
                    object[] callArgs = MatchArguments(method.GetParameters(), args, info);
                    if (callArgs == null)
                        continue;
                    called = true;
                    try
                    {
                        if (method.Invoke(behaviour, callArgs) is IEnumerator routine)
                            behaviour.StartCoroutine(routine);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError("Exception in RPC method \"" + methodName + "\" of PhotonView " + ViewID);
                        Debug.LogException(e.InnerException ?? e);
                    }

                    break;
                }
            }

            if (called)
                return;
            string argTypes = string.Join(", ", args.Select(a => a?.GetType().Name ?? "null"));
            Debug.LogError(nameFound
                ? "PhotonView with ID " + ViewID + " has no (non-static) method \"" + methodName + "\" that takes " + args.Length +
                  " argument(s): " + argTypes
                : "PhotonView with ID " + ViewID + " has no (non-static) method \"" + methodName +
                  "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + argTypes);
        }

        private void Awake()
        {
            if (_viewId == 0 || (_views.TryGetValue(_viewId, out PhotonView other) && !ReferenceEquals(other, this) && other != null))
                ViewID = AllocateViewId(0);
        }

        private void OnDestroy()
        {
            ViewID = 0;
        }

        private static int AllocateViewId(int actorNumber)
        {
            for (int subId = 1; subId < MaxViewIds; subId++)
            {
                int id = actorNumber * MaxViewIds + subId;
                if (!_views.TryGetValue(id, out PhotonView view) || view == null)
                    return id;
            }

            throw new InvalidOperationException("AllocateViewID() failed. The actor " + actorNumber + " is out of ViewIDs.");
        }

        private static MethodInfo[] RpcMethods(Type type)
        {
            if (_rpcMethods.TryGetValue(type, out MethodInfo[] methods))
                return methods;
            var found = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.IsDefined(typeof(PunRPC), true)));
            }

            return _rpcMethods[type] = found.ToArray();
        }

        private static object[] MatchArguments(ParameterInfo[] parameters, object[] args, PhotonMessageInfo info)
        {
            bool takesInfo = parameters.Length == args.Length + 1 && parameters[args.Length].ParameterType == typeof(PhotonMessageInfo);
            if (parameters.Length != args.Length && !takesInfo)
                return null;
            var callArgs = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                object arg = args[i];
                if (arg == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(arg))
                {
                    if (arg == null || !type.IsEnum || arg.GetType() != Enum.GetUnderlyingType(type))
                        return null;
                    arg = Enum.ToObject(type, arg);
                }

                callArgs[i] = arg;
            }

            if (takesInfo)
                callArgs[args.Length] = info;
            return callArgs;
        }
    }

    /// <summary>A MonoBehaviour with a cached photonView.</summary>
    public class MonoBehaviourPun : MonoBehaviour
    {
        [NonSerialized] private PhotonView _pvCache;

        /// <summary>The PhotonView on this GameObject.</summary>
        public PhotonView photonView
        {
            get
            {
                if (_pvCache == null)
                    _pvCache = GetComponent<PhotonView>();
                return _pvCache;
            }
        }
    }
}
