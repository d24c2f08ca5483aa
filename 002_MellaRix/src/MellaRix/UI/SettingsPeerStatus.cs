/*
 * Lists peers as rows cloned from a hidden template item, keyed by each peer's PeerMacAddress.
 * Awake finds the template, subscribes to join and status events, hides the template and adds a
 * row for every peer PeerManager already knows. OnDestroy unsubscribes under the same condition
 * used for subscribing. A join replaces any existing row with the same key, and a status change
 * updates a row only if one exists.
 */
using MellaRix.Localization;
using MellaRix.Networking.PeerNetwork;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.UI
{
    public class SettingsPeerStatus : MonoBehaviour
    {
        /// <summary>
        /// Holds one entry per PeerMacAddress. In this class an entry is removed only when a peer
        /// with the same key joins again.
        /// </summary>
        public Dictionary<string, ItemStatus> peerItems = new Dictionary<string, ItemStatus>();
        public ItemStatusScript DefaultItem;
        private Transform _itemPeer;
        private Transform _itemParent;
        private Dictionary<System.Guid, global::MellaRix.Networking.PeerNetwork.Peer> _peers;

        private void Awake()
        {
            // The fallback searches children including inactive ones, since the template is
            // usually kept hidden.
            if (DefaultItem == null)
                DefaultItem = GetComponentInChildren<ItemStatusScript>(true);

            if (DefaultItem != null)
            {
                _itemPeer = DefaultItem.transform;
                _itemParent = _itemPeer.parent;

                PeerNetworkManager.Instance.OnPeerStatusChange += PeerStatusChange;
                PeerManager.Instance.OnPeerJoined += PeerJoined;

                // The template is hidden after its transform is taken, and each clone is activated
                // in AddPeerItem.
                _itemPeer.gameObject.SetActive(false);
            }

            _peers = PeerManager.Instance.GetPeers;
            if (_peers.Count > 0)
            {
                foreach (KeyValuePair<System.Guid, global::MellaRix.Networking.PeerNetwork.Peer> item in _peers)
                {
                    PeerJoined(item.Value);
                }
            }
        }

        private void OnDestroy()
        {
            // _itemPeer is set only on the path that subscribed, so it decides whether there is
            // anything to unsubscribe.
            if (_itemPeer != null)
            {
                PeerNetworkManager.Instance.OnPeerStatusChange -= PeerStatusChange;
                PeerManager.Instance.OnPeerJoined -= PeerJoined;
            }
        }

        private void PeerJoined(Peer peer)
        {
            // Removing first keeps peerItems.Add in AddItem from throwing when a peer with an
            // existing key joins again.
            RemovePeerItem(peer.PeerMacAddress);
            AddPeerItem(peer);
        }
        private void AddPeerItem(Peer peer)
        {
            Transform item = Instantiate(_itemPeer, _itemParent);
            item.gameObject.SetActive(true);
            AddItem(item, peer);
        }
        private void AddItem(Transform item, Peer peer)
        {
            ItemStatusScript itemColorText = item.GetComponent<ItemStatusScript>();
            ItemButtons itemButtons = item.GetComponent<ItemButtons>();
            ItemStatus peerItem = new ItemStatus(itemColorText, itemButtons, peer);

            peerItem.UpdateStatus(peer);
            peerItems.Add(peer.PeerMacAddress, peerItem);
        }

        private void RemovePeerItem(string peerMacAddress)
        {
            if (peerItems.ContainsKey(peerMacAddress))
            {
                // DestroyImmediate removes the old row at once instead of at the end of the frame.
                DestroyImmediate(peerItems[peerMacAddress].ItemStatusScript.gameObject);
                RemovePeerData(peerMacAddress);
            }
        }

        private void RemovePeerData(string peerMacAddress)
        {
            peerItems.Remove(peerMacAddress);
        }

        private void PeerStatusChange(Peer peer, PeerStatus status)
        {
            if (peerItems.ContainsKey(peer.PeerMacAddress))
            {
                peerItems[peer.PeerMacAddress].UpdateStatus(peer);
            }
        }
    }
}
