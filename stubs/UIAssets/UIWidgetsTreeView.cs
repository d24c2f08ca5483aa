// Stand-in for the tree view of the "New UI Widgets" asset (namespace UIWidgets; a UI asset, not
// rebuilt): TreeViewItem and TreeViewCustom<TComponent, TItem> as plain state, the base of the app's
// assembly tree view: the displayed (flattened) node list, selection and node events; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UIWidgets
{
    /// <summary>The item of a tree node: a name and an icon.</summary>
    public class TreeViewItem
    {
        public string Name;
        public Sprite Icon;

        public TreeViewItem(string name, Sprite icon = null)
        {
            Name = name;
            Icon = icon;
        }
    }

    /// <summary>A tree view over TreeNode&lt;TItem&gt; (TComponent: the row component type).</summary>
    public class TreeViewCustom<TComponent, TItem> : MonoBehaviour
    {
        private ObservableList<TreeNode<TItem>> _nodes = new ObservableList<TreeNode<TItem>>();
        private readonly List<TreeNode<TItem>> _nodesList = new List<TreeNode<TItem>>();
        private readonly List<TreeNode<TItem>> _selectedNodes = new List<TreeNode<TItem>>();

        /// <summary>Raised when a node is selected.</summary>
        public UnityEvent<TreeNode<TItem>> NodeSelected = new UnityEvent<TreeNode<TItem>>();

        /// <summary>Raised when a node is deselected.</summary>
        public UnityEvent<TreeNode<TItem>> NodeDeselected = new UnityEvent<TreeNode<TItem>>();

        /// <summary>The root nodes; the displayed list is rebuilt when they change.</summary>
        public ObservableList<TreeNode<TItem>> Nodes
        {
            get { return _nodes; }
            set
            {
                if (_nodes != null)
                {
                    _nodes.OnChange -= Refresh;
                }
                _nodes = value;
                if (_nodes != null)
                {
                    _nodes.OnChange += Refresh;
                }
                _selectedNodes.Clear();
                Refresh();
            }
        }

        /// <summary>The selected nodes.</summary>
        public List<TreeNode<TItem>> SelectedNodes => _selectedNodes;

        /// <summary>The displayed nodes: visible roots and the visible children of expanded nodes.</summary>
        public List<TreeNode<TItem>> NodesList => _nodesList;

        public virtual void Start()
        {
            Refresh();
        }

        /// <summary>Rebuilds the displayed list and the nodes' Index.</summary>
        public void Refresh()
        {
            foreach (TreeNode<TItem> node in _nodesList)
            {
                node.Index = -1;
            }
            _nodesList.Clear();
            if (_nodes != null)
            {
                AddVisible(_nodes);
            }
        }

        private void AddVisible(IEnumerable<TreeNode<TItem>> nodes)
        {
            foreach (TreeNode<TItem> node in nodes)
            {
                if (node == null || !node.IsVisible)
                {
                    continue;
                }
                node.Index = _nodesList.Count;
                _nodesList.Add(node);
                if (node.IsExpanded && node.Nodes != null)
                {
                    AddVisible(node.Nodes);
                }
            }
        }

        /// <summary>Index of the node in the displayed list, or -1.</summary>
        public int Node2Index(TreeNode<TItem> node)
        {
            Refresh();
            return _nodesList.IndexOf(node);
        }

        /// <summary>Expands every ancestor of the node so that it is displayed.</summary>
        public void ExpandParentNodes(TreeNode<TItem> node)
        {
            for (TreeNode<TItem> p = node?.Parent; p != null; p = p.Parent)
            {
                p.IsExpanded = true;
            }
            Refresh();
        }

        /// <summary>True when the displayed node at index is selected.</summary>
        public bool IsSelected(int index)
        {
            return index >= 0 && index < _nodesList.Count && _selectedNodes.Contains(_nodesList[index]);
        }

        /// <summary>Selects the displayed node at index; unless multiple, the other selected nodes are deselected first.</summary>
        public virtual void Select(int index, bool multiple = true)
        {
            if (index >= 0 && index < _nodesList.Count)
            {
                if (!multiple)
                {
                    foreach (TreeNode<TItem> other in _selectedNodes.ToArray())
                    {
                        if (other != _nodesList[index]) DeselectNode(other);
                    }
                }
                SelectNode(_nodesList[index]);
            }
        }

        /// <summary>Selects the node; raises NodeSelected when raiseEvents and it was not selected.</summary>
        public virtual void SelectNode(TreeNode<TItem> node, bool raiseEvents = true)
        {
            if (node == null || _selectedNodes.Contains(node))
            {
                return;
            }
            _selectedNodes.Add(node);
            if (raiseEvents)
            {
                NodeSelected.Invoke(node);
            }
        }

        /// <summary>Deselects the node; raises NodeDeselected when it was selected.</summary>
        public virtual void DeselectNode(TreeNode<TItem> node)
        {
            if (_selectedNodes.Remove(node))
            {
                NodeDeselected.Invoke(node);
            }
        }

        /// <summary>Scrolls the row at index into view (nothing is drawn here).</summary>
        public void ScrollTo(int index)
        {
        }

        /// <summary>Scrolls the row at index into view with an animation (nothing is drawn here).</summary>
        public void ScrollToAnimated(int index)
        {
        }
    }
}
