/*
 * Keeps a set of observed components, pairs each with an invisible dummy GameObject, and streams
 * the dummies' world poses through Photon serialization. ObserveComponent and UnobserveComponent
 * change the set, create or destroy the dummy, and tell other clients through an RPC carrying
 * protobuf-encoded ComponentData. Receiving clients pass that message to the
 * SendDummyTransformationLocal hook. Streamed poses are stored in _receivedData, and subclasses
 * apply them to their own dummies with TransformationCalculation. Where a dummy is placed and what
 * a remote add or remove does are left to the overridable hooks.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Transformations;
using MellaRix.Utilities;
using Photon.Pun;
using ProtoBuf;
using UnityEngine;

namespace MellaRix.Networking
{
    [RequireComponent(typeof(PhotonView))]
    public class NetworkComponentMovementBase : MonoBehaviour, IPunObservable
    {
        /// <summary>
        /// Keyed by AssemblyID. SendData expects an entry for every observed component, and
        /// ObserveComponent creates that entry before anything is sent.
        /// </summary>
        protected Dictionary<int, DummyTransformData> _dummyData = new Dictionary<int, DummyTransformData>();
        protected PhotonView _photonView;
        /// <summary>
        /// Replaced wholesale on each received update. Slots for IDs not found locally stay
        /// default, with a null Component.
        /// </summary>
        protected ComponentTransformData[] _receivedData;
        protected HashSet<ComponentScript> _observedComponents = new HashSet<ComponentScript>();
        /// <summary>
        /// Holds the bounds center of the most recently observed component. Unobserve messages also
        /// carry this value.
        /// </summary>
        protected Vector3 _pointTransformation;

        public void Awake()
        {
            _photonView = GetComponent<PhotonView>();
        }

        /// <summary>
        /// Lerps each local dummy toward its received pose. Entries with no resolved component, or
        /// with no dummy for that ID, are skipped, so a partial update moves only what it can.
        /// _receivedData must be non-null before this is called.
        /// </summary>
        protected void TransformationCalculation()
        {
            foreach (ComponentTransformData componentData in _receivedData)
                if (componentData.Component != null
                    && _dummyData.ContainsKey(componentData.Component.AssemblyID))
                    NetworkUtility.LerpTransform(
                        _dummyData[componentData.Component.AssemblyID].DummyTransform,
                        componentData.Position,
                        componentData.Rotation,
                        componentData.Scale);
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // Unless UserPermissions.IsAdminNotAloneInRoom holds, nothing is written to the
                // stream this tick.
                if (!UserPermissions.IsAdminNotAloneInRoom) return;
                SendData(stream);
            }
            else
                ReceiveData(stream, info);
        }

        private void SendData(PhotonStream stream)
        {
            // Each update is laid out as the count, then four items per component: ID, world
            // position, world rotation and local scale. ReceiveData's bound and AddComponentData's
            // read order both depend on this layout.
            stream.SendNext(_observedComponents.Count);
            foreach (ComponentScript component in _observedComponents)
            {
                //Send Component ID
                stream.SendNext(component.AssemblyID);
                Transform dummyComponent = _dummyData[component.AssemblyID].DummyTransform;
                //Send Component Position && Rotation && Scale
                stream.SendNext(dummyComponent.position);
                stream.SendNext(dummyComponent.rotation);
                stream.SendNext(dummyComponent.localScale);
            }
        }

        private void ReceiveData(PhotonStream stream, PhotonMessageInfo info)
        {
            int componentCount = (int)stream.ReceiveNext();
            // After the one count item, each component takes four items, so the count is capped at
            // (Count - 1) / 4. For example, a 9-item stream allows at most 2 components. A
            // negative or larger count drops the update and keeps the previous _receivedData.
            if (componentCount < 0 || componentCount > (stream.Count - 1) / 4) return;
            AddComponentData(stream, info, componentCount);
        }

        private void AddComponentData(PhotonStream stream, PhotonMessageInfo info, int componentCount)
        {
            _receivedData = new ComponentTransformData[componentCount];
            for (int i = 0; i < componentCount; i++)
            {
                int assemblyID = (int)stream.ReceiveNext();
                Vector3 position = (Vector3)stream.ReceiveNext();
                Quaternion rotation = (Quaternion)stream.ReceiveNext();
                Vector3 scale = (Vector3)stream.ReceiveNext();
                // All four items are read even when the ID is unknown, so the stream stays aligned
                // for the next component.
                if (Singleton<UnityObjectManager>.Instance.TryGetByID(assemblyID, out ComponentScript component))
                    if (component != null)
                        _receivedData[i] = new ComponentTransformData(component, position, rotation, scale);
            }
        }

        public void ObserveComponent(ComponentScript component)
        {
            // Unity's overloaded null check also catches destroyed components. After logging, any
            // destroyed entries are pruned from the set.
            if (component == null)
            {
                Debug.LogError($"Observe Component => The component is null.");
                RemoveNullComponents();
                return;
            }

            // Duplicates are ignored, so a component gets one dummy and one enable message however
            // often it is observed.
            if (!_observedComponents.Contains(component))
            {
                _observedComponents.Add(component);
                // Bounds are recalculated first so the center matches the component's current
                // geometry. That center becomes the dummy's placement point and is sent to other
                // clients.
                component.RecalculateBounds();
                _pointTransformation = component.Bounds.center;
                AddDummy(component, _pointTransformation);
                SendDummyTransformationCenter(component, true);
            }
        }

        public void UnobserveComponent(ComponentScript component)
        {
            if (component == null)
            {
                Debug.LogError("Unobserve Component => The component is null.");
                RemoveNullComponents();
                return;
            }

            if (_observedComponents.Contains(component))
            {
                _observedComponents.Remove(component);
                // The component leaves the set first, then its dummy and FollowBehaviour are
                // destroyed, and only then are other clients told to restore it.
                DestroyDummy(component);
                SendDummyTransformationCenter(component, false);
            }
        }

        private void RemoveNullComponents()
        {
            // The set is rebuilt because removing items while enumerating would throw. Destroyed
            // components compare equal to null under Unity's equality.
            HashSet<ComponentScript> newObservedComponents = new HashSet<ComponentScript>();
            foreach (ComponentScript observedComponent in _observedComponents)
                if (observedComponent != null)
                    newObservedComponents.Add(observedComponent);
            _observedComponents = newObservedComponents;
        }

        private void SendDummyTransformationCenter(ComponentScript component, bool enable)
        {
            // The component's current transform is captured so receivers can restore it exactly
            // when EnableComponent is false.
            ComponentData componentData = new ComponentData()
            {
                AssemblyID = component.AssemblyID,
                EnableComponent = enable,
                PointTransformation = _pointTransformation,
                TransformContainer = (TransformContainer)component.transform
            };

            // The RPC is sent only when connected; the local change has already been made either
            // way.
            if (UserPermissions.IsConnected)
            {
                // Encoded with protobuf using ComponentData's field numbers 1 to 4, so sender and
                // receiver must share that layout.
                byte[] sendData = NetworkUtility.Serialize(componentData);
                _photonView.RPC("SendDummyTransformationCenterLocal", RpcTarget.Others, sendData);
            }
        }

        [PunRPC]
        public void SendDummyTransformationCenterLocal(byte[] data)
        {
            ComponentData componentData = NetworkUtility.Deserialize<ComponentData>(data);
            // Messages for IDs unknown on this client are dropped.
            if (!Singleton<UnityObjectManager>.Instance.TryGetByID(componentData.AssemblyID,
                    out ComponentScript component)) return;

            SendDummyTransformationLocal(componentData, component);
        }

        /// <summary>
        /// Hook run on receiving clients. The base does nothing, so subclasses decide how enable
        /// and disable messages are applied.
        /// </summary>
        protected virtual void SendDummyTransformationLocal(ComponentData componentData, ComponentScript component)
        {
        }

        protected void AddDummy(ComponentScript component, Vector3 pointTransformation)
        {
            GameObject dummyObject = new GameObject("dummyObject-" + component.AssemblyID);
            // The component's current parent is recorded so RemoveDummy can put the component back
            // under it.
            ComponentScript componentParent = component.ParentComponent;

            SetDummyTransformation(dummyObject, component, pointTransformation);

            // Any existing entry for the ID is removed first so Dictionary.Add does not throw on a
            // duplicate key.
            if (_dummyData.ContainsKey(component.AssemblyID)) _dummyData.Remove(component.AssemblyID);

            _dummyData.Add(
                component.AssemblyID,
                new DummyTransformData() { ComponentParent = componentParent, DummyTransform = dummyObject.transform }
            );
        }

        /// <summary>
        /// Hook for positioning the new dummy. The base leaves the GameObject at its defaults.
        /// </summary>
        protected virtual void SetDummyTransformation(GameObject dummyObject, ComponentScript component,
            Vector3 pointTransformation)
        {
        }

        protected void RemoveDummy(ComponentScript component, ComponentData componentData)
        {
            // With no dummy entry there is nothing to restore, so the component is left as it is.
            if (!_dummyData.ContainsKey(component.AssemblyID)) return;

            ComponentScript parentComponent = _dummyData[component.AssemblyID].ComponentParent;
            // The component is reparented before its pose is set. Position and rotation are world
            // values and scale is local, matching what the sender captured.
            component.transform.SetParent(parentComponent.transform);
            component.transform.SetPositionAndRotation(componentData.TransformContainer.position,
                componentData.TransformContainer.rotation);
            component.transform.localScale = componentData.TransformContainer.scale;

            DestroyDummy(component);
        }

        protected void DestroyDummy(ComponentScript component)
        {
            // Removes any FollowBehaviour on the component itself, then destroys the dummy
            // GameObject and drops its entry. Does nothing further when no entry exists.
            FollowBehaviour followBehaviour = component.GetComponent<FollowBehaviour>();
            if (followBehaviour != null) Destroy(followBehaviour);

            if (_dummyData.ContainsKey(component.AssemblyID))
            {
                Destroy(_dummyData[component.AssemblyID].DummyTransform.gameObject);
                _dummyData.Remove(component.AssemblyID);
            }
        }

        /// <summary>
        /// A copy of one received pose: the component reference plus world position, world rotation
        /// and local scale.
        /// </summary>
        protected struct ComponentTransformData
        {
            public ComponentScript Component;
            public Vector3 Position;
            public Quaternion Rotation;
            public Vector3 Scale;

            public ComponentTransformData(ComponentScript component, Vector3 position, Quaternion rotation,
                Vector3 scale)
            {
                Component = component;
                Position = position;
                Rotation = rotation;
                Scale = scale;
            }
        }

        /// <summary>
        /// The ProtoMember numbers define the RPC payload's wire format. Clients that number these
        /// fields differently cannot decode each other's messages.
        /// </summary>
        [ProtoContract]
        protected struct ComponentData
        {
            [ProtoMember(1)] public int AssemblyID;
            [ProtoMember(2)] public bool EnableComponent;
            [ProtoMember(3)] public Vector3 PointTransformation;
            [ProtoMember(4)] public TransformContainer TransformContainer;

            public ComponentData(int assemblyID, bool enableComponent, Vector3 pointTransformation,
                TransformContainer transformContainer)
            {
                AssemblyID = assemblyID;
                EnableComponent = enableComponent;
                PointTransformation = pointTransformation;
                TransformContainer = transformContainer;
            }
        }

        /// <summary>
        /// For each dummy, holds the component's parent at creation time and the dummy's Transform.
        /// </summary>
        protected struct DummyTransformData
        {
            public ComponentScript ComponentParent;
            public Transform DummyTransform;

            public DummyTransformData(ComponentScript componentParent, Transform dummyTransform)
            {
                ComponentParent = componentParent;
                DummyTransform = dummyTransform;
            }
        }
    }
}
