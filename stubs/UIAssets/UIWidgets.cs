// Stand-in for the "New UI Widgets" asset (namespace UIWidgets; a UI asset, not rebuilt): the types
// the app names, as plain component state and events: a working ObservableList<T> with change
// events, TreeNode<T>, ButtonAdvanced and Tooltip.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UIWidgets
{
    /// <summary>Raised when an ObservableList changes.</summary>
    public delegate void OnChange();

    /// <summary>A list that raises OnChange on every change, batched between BeginUpdate and EndUpdate.</summary>
    public class ObservableList<T> : IList<T>, IReadOnlyList<T>
    {
        private readonly List<T> _items;
        private int _updateDepth;
        private bool _changedDuringUpdate;

        /// <summary>Raised after the list changed (once per BeginUpdate/EndUpdate block).</summary>
        public event OnChange OnChange;

        public ObservableList(bool observeItems = true)
        {
            _items = new List<T>();
        }

        public ObservableList(IEnumerable<T> items, bool observeItems = true)
        {
            _items = new List<T>(items);
        }

        public int Count => _items.Count;

        public bool IsReadOnly => false;

        public T this[int index]
        {
            get { return _items[index]; }
            set
            {
                _items[index] = value;
                Changed();
            }
        }

        /// <summary>Holds change events back until the matching EndUpdate.</summary>
        public void BeginUpdate()
        {
            _updateDepth++;
        }

        /// <summary>Ends a BeginUpdate block; raises the held-back change once.</summary>
        public void EndUpdate()
        {
            if (_updateDepth > 0)
            {
                _updateDepth--;
            }
            if (_updateDepth == 0 && _changedDuringUpdate)
            {
                _changedDuringUpdate = false;
                Raise();
            }
        }

        public void Add(T item)
        {
            _items.Add(item);
            Changed();
        }

        public void Insert(int index, T item)
        {
            _items.Insert(index, item);
            Changed();
        }

        public bool Remove(T item)
        {
            bool removed = _items.Remove(item);
            if (removed)
            {
                Changed();
            }
            return removed;
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
            Changed();
        }

        public void Clear()
        {
            _items.Clear();
            Changed();
        }

        public bool Contains(T item) => _items.Contains(item);

        public int IndexOf(T item) => _items.IndexOf(item);

        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

        public T[] ToArray() => _items.ToArray();

        public List<T>.Enumerator GetEnumerator() => _items.GetEnumerator();

        IEnumerator<T> IEnumerable<T>.GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        private void Changed()
        {
            if (_updateDepth > 0)
            {
                _changedDuringUpdate = true;
                return;
            }
            Raise();
        }

        private void Raise()
        {
            OnChange?.Invoke();
        }
    }

    /// <summary>Conversions to ObservableList.</summary>
    public static class ObservableListExtensions
    {
        /// <summary>A new ObservableList holding the items.</summary>
        public static ObservableList<T> ToObservableList<T>(this IEnumerable<T> items, bool observeItems = true)
        {
            return new ObservableList<T>(items, observeItems);
        }
    }

    /// <summary>A node of a tree view: an item, its children and its parent.</summary>
    public class TreeNode<TItem>
    {
        private ObservableList<TreeNode<TItem>> _nodes;

        public TItem Item;

        public bool IsExpanded;

        public bool IsVisible = true;

        /// <summary>Index of the node in the tree view's displayed list (-1 when not shown).</summary>
        public int Index { get; set; } = -1;

        public TreeNode<TItem> Parent { get; set; }

        public TreeNode(TItem item, ObservableList<TreeNode<TItem>> nodes = null, bool isExpanded = false, bool isVisible = true)
        {
            Item = item;
            IsExpanded = isExpanded;
            IsVisible = isVisible;
            Nodes = nodes;
        }

        /// <summary>The children; setting it makes this node their parent.</summary>
        public ObservableList<TreeNode<TItem>> Nodes
        {
            get { return _nodes; }
            set
            {
                if (_nodes != null)
                {
                    _nodes.OnChange -= AdoptChildren;
                }
                _nodes = value;
                if (_nodes != null)
                {
                    _nodes.OnChange += AdoptChildren;
                    AdoptChildren();
                }
            }
        }

        /// <summary>Detaches the node from its parent.</summary>
        public void RemoveFromTree()
        {
            if (Parent != null && Parent.Nodes != null && Parent.Nodes.Contains(this))
            {
                Parent.Nodes.Remove(this);
            }
            Parent = null;
        }

        private void AdoptChildren()
        {
            foreach (TreeNode<TItem> child in _nodes)
            {
                if (child != null)
                {
                    child.Parent = this;
                }
            }
        }
    }

    /// <summary>A button with pointer down/up events.</summary>
    public class ButtonAdvanced : UnityEngine.UI.Button
    {
        /// <summary>Raised on pointer down.</summary>
        public UnityEvent<PointerEventData> onPointerDown = new UnityEvent<PointerEventData>();

        /// <summary>Raised on pointer up.</summary>
        public UnityEvent<PointerEventData> onPointerUp = new UnityEvent<PointerEventData>();
    }

    /// <summary>A tooltip shown over a target (plain: enabled state only).</summary>
    public class Tooltip : MonoBehaviour
    {
    }
}
