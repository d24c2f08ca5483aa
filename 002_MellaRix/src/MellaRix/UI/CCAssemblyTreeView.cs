using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// The desktop assembly tree: one node per component. Adds isolation marks and the sync of the
    /// node selection with the SelectionManager to the tree view.
    /// </summary>
    public class CCAssemblyTreeView : TreeViewCustom<MonoBehaviour, CCTreeViewItem>
    {
        public UnityEvent<TreeNode<CCTreeViewItem>> NodeIsolated = new UnityEvent<TreeNode<CCTreeViewItem>>();
        public UnityEvent<TreeNode<CCTreeViewItem>> NodeDeisolated = new UnityEvent<TreeNode<CCTreeViewItem>>();

        [SerializeField]
        private ScrollRect _scrollRect;

        /// <summary>
        /// The scroll area of the rows.
        /// </summary>
        public ScrollRect ScrollRect
        {
            get
            {
                if (_scrollRect == null)
                {
                    _scrollRect = GetComponentInChildren<ScrollRect>(true);
                }
                return _scrollRect;
            }
        }

        /// <summary>
        /// Marks the displayed node at index as isolated.
        /// </summary>
        public void IsolateNode(int index)
        {
            if (index >= 0 && index < NodesList.Count)
            {
                NodeIsolated.Invoke(NodesList[index]);
            }
        }

        /// <summary>
        /// Removes the isolation mark of the displayed node at index.
        /// </summary>
        public void DeisolateNode(int index)
        {
            if (index >= 0 && index < NodesList.Count)
            {
                NodeDeisolated.Invoke(NodesList[index]);
            }
        }

        /// <summary>
        /// The components of the displayed rows.
        /// </summary>
        public List<ComponentScript> GetVisibleComponents()
        {
            Refresh();
            var components = new List<ComponentScript>();
            foreach (TreeNode<CCTreeViewItem> node in NodesList)
            {
                if (node.Item != null && node.Item.ItemObj != null)
                {
                    components.Add(node.Item.ItemObj);
                }
            }
            return components;
        }

        /// <summary>
        /// Selects exactly the nodes whose components the SelectionManager has selected, without
        /// raising the node events (which would change the selection again).
        /// </summary>
        public void SyncWithSelectionManager()
        {
            if (Nodes == null || Singleton<SelectionManager>.Instance == null)
            {
                return;
            }
            SelectedNodes.Clear();
            SyncNodes(Nodes, Singleton<SelectionManager>.Instance);
        }

        private void SyncNodes(IEnumerable<TreeNode<CCTreeViewItem>> nodes, SelectionManager selection)
        {
            foreach (TreeNode<CCTreeViewItem> node in nodes)
            {
                if (node == null || node.Item == null)
                {
                    continue;
                }
                node.Item.IsSelected = node.Item.ItemObj != null && selection.IsSelected(node.Item.ItemObj);
                if (node.Item.IsSelected)
                {
                    SelectedNodes.Add(node);
                }
                if (node.Nodes != null)
                {
                    SyncNodes(node.Nodes, selection);
                }
            }
        }
    }
}
