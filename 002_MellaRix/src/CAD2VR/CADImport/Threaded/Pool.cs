/*
 * Keeps a fixed set of reusable items that threads borrow and return, and the set never grows
 * after construction. All items start in a queue. AccessItem takes one without blocking, and
 * WaitUntilAccessItem blocks on an auto-reset event until FreeItem returns one. FreeItem accepts
 * an item only if the dictionary built at construction knows it and the queue does not already
 * hold it. Dispose disposes every item that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CAD2VR.CADImport.Threaded
{
    public class Pool<T> : IDisposable
    {
        public delegate T[] ArrayFactoryMethod();

        public delegate T FactoryMethod();

        // Variables
        private T[] _items;

        /// <summary>
        /// Holds the items that are currently free; a borrowed item is absent until it is returned.
        /// </summary>
        private Queue<T> _itemQueue;
        /// <summary>
        /// Maps each item to its slot in _items and serves as the membership test in FreeItem;
        /// items must be distinct, because Dictionary.Add throws on a duplicate key during
        /// construction.
        /// </summary>
        private Dictionary<T, int> _itemDictionary;
        private int _totalSize;
        private readonly object _queueLock = new object();
        private readonly object _dictionaryLock = new object();
        /// <summary>
        /// Starts unsignaled; FreeItem sets it, and because it resets after releasing one waiter,
        /// at most one blocked caller wakes for each set.
        /// </summary>
        private AutoResetEvent _waitHandle = new AutoResetEvent(false);

        // Constructer by passing in an array of objects
        public Pool(int size, ArrayFactoryMethod factoryMethod)
        {
            if (size < 1)
            {
                throw new ArgumentOutOfRangeException("size", "Parameter must be greater than 0");
            }

            T[] items = factoryMethod();

            // A factory that returns 3 items for a size of 4 is rejected here, before any state is
            // built.
            if (items.Length != size)
            {
                throw new ArgumentException("Must return an array with the same length as given in size", "factoryMethod");
            }

            this._items = items;
            this._totalSize = size;

            InitQueue();
            InitDictionary();
        }

        // Constructer by passing in an array of objects
        public Pool(ArrayFactoryMethod factoryMethod)
        {
            this._items = factoryMethod();

            if (this._items.Length < 1)
            {
                throw new ArgumentException("Must return an array with at least 1 item", "factoryMethod");
            }

            this._totalSize = this._items.Length;

            InitQueue();
            InitDictionary();
        }

        // Constructer by creating given number of new instances
        public Pool(int size, FactoryMethod factoryMethod)
        {
            if (size < 1)
            {
                throw new ArgumentOutOfRangeException("size", "Parameter must be greater than 0");
            }

            this._items = new T[size];
            this._totalSize = size;

            for (int i = 0; i < size; i++)
            {
                this._items[i] = factoryMethod();
            }

            InitQueue();
            InitDictionary();
        }

        // Attempt to get an item, will return the item if successfull, or null if no more items exist
        public T AccessItem()
        {
            T item = default(T);

            lock (_queueLock)
            {
                // An empty queue leaves item at default(T), which is null for reference types.
                if (_itemQueue.Count > 0)
                {
                    // There is an item available, dequeue it
                    item = _itemQueue.Dequeue();
                }
            }

            return item;
        }

        public T WaitUntilAccessItem()
        {
            T item = default(T);
            bool success = false;
            // The loop retries after every wake because another thread may have taken the returned
            // item between the signal and this call.
            while (!success)
            {
                item = AccessItem();
                success = item != null;
                if (!success)
                    _waitHandle.WaitOne();
            }
            // Pass the signal on while free items remain, so other waiters are not left blocked.
            lock (_queueLock)
            {
                if (_itemQueue.Count > 0)
                    _waitHandle.Set();
            }
            return item;
        }

        // Free the item
        public void FreeItem(T item)
        {
            if (!CheckItemDictionary(item))
            {
                throw new ArgumentException("The item doesn't belong to this pool", "item");
            }

            // Queue.Contains scans the whole queue, so returning an item costs time linear in the
            // number of free items.
            if (!CheckItemQueue(item))
            {
                throw new ArgumentException("The item is already freed", "item");
            }

            lock (_queueLock)
            {
                _itemQueue.Enqueue(item);
            }
            // Set after the enqueue so that a woken waiter finds the item already in the queue.
            _waitHandle.Set();
        }

        private bool CheckItemQueue(T item)
        {
            bool success = false;

            lock (_queueLock)
            {
                success = !_itemQueue.Contains(item);
            }

            return success;
        }

        private bool CheckItemDictionary(T item)
        {
            bool success = false;

            lock (_dictionaryLock)
            {
                success = _itemDictionary.ContainsKey(item);
            }

            return success;
        }

        private void InitQueue()
        {
            lock (_queueLock)
            {
                this._itemQueue = new Queue<T>(_totalSize);

                for (int i = 0; i < _totalSize; ++i)
                {
                    _itemQueue.Enqueue(_items[i]);
                }
            }
        }

        private void InitDictionary()
        {
            lock (_dictionaryLock)
            {
                this._itemDictionary = new Dictionary<T, int>();

                for (int i = 0; i < _totalSize; ++i)
                {
                    _itemDictionary.Add(_items[i], i);
                }
            }
        }

        public virtual void Dispose()
        {
            // Items that are still borrowed are disposed too, and the queue is left as it is.
            for (int i = 0; i < _totalSize; ++i)
            {
                IDisposable disposable = _items[i] as IDisposable;
                disposable?.Dispose();
            }
        }
    }
}
