/*
 * Wraps a List so that each single read or write takes one private lock, for sharing between
 * import threads. Compound steps, such as reading Count and then indexing, are not atomic as a
 * whole, and enumeration runs outside the lock.
 */
using System.Collections.Generic;

namespace CAD2VR.CADImport.Threaded
{
    public class ThreadSafeList<T> : IEnumerable<T>
    {
        private List<T> _list;
        private readonly object _listLocker = new object();

        // initializers ==============
        public ThreadSafeList()
        {
            lock (_listLocker)
            {
                _list = new List<T>();
            }
        }

        public ThreadSafeList(int capacity)
        {
            lock (_listLocker)
            {
                _list = new List<T>(capacity);
            }
        }

        public ThreadSafeList(IEnumerable<T> collection)
        {
            lock (_listLocker)
            {
                _list = new List<T>(collection);
            }
        }
        // ===========================

        // List accessors ============
        public T this[int key]
        {
            // Throws ArgumentOutOfRangeException for an index below 0 or at or above Count, as
            // List does.
            get
            {
                T value;
                lock (_listLocker)
                {
                    value = _list[key];
                }
                return value;
            }
            set
            {
                lock (_listLocker)
                {
                    _list[key] = value;
                }
            }
        }
        // ===========================

        // list properties porting ===
        public int Count
        {
            get
            {
                int count;
                lock (_listLocker)
                {
                    count = _list.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Capacity is the number of allocated slots and can exceed Count; a list built with
        /// capacity 16 reports 16 while Count is 0.
        /// </summary>
        public int Capacity
        {
            get
            {
                int capacity;
                lock (_listLocker)
                {
                    capacity = _list.Capacity;
                }
                return capacity;
            }
        }
        // ===========================

        // methods porting ===========
        public void Add(T item)
        {
            lock (_listLocker)
            {
                _list.Add(item);
            }
        }

        /// <summary>
        /// The whole range is added under one lock, so other threads never see part of it.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            lock (_listLocker)
            {
                _list.AddRange(collection);
            }
        }

        /// <summary>
        /// Hands out the inner list itself, so the caller's reads and writes on it take no lock.
        /// </summary>
        public List<T> GetNotThreadSafeList()
        {
            List<T> list;
            lock (_listLocker)
            {
                list = _list;
            }
            return list;
        }

        /// <summary>
        /// Only the creation of the enumerator is locked and the iteration that follows is not, so
        /// List's enumerator throws InvalidOperationException if another thread adds items during
        /// the iteration.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            IEnumerator<T> res;
            lock (_listLocker)
            {
                res = _list.GetEnumerator();
            }
            return res;
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            System.Collections.IEnumerator res;
            lock (_listLocker)
            {
                res = _list.GetEnumerator();
            }
            return res;
        }
        // ===========================
    }
}
