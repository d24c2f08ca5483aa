/*
 * Wraps a Dictionary so that each single operation runs under one private lock, letting import
 * threads read and write it concurrently; a sequence of calls such as ContainsKey followed by Add
 * is not atomic as a whole.
 */
using System.Collections.Generic;

namespace CAD2VR.CADImport.Threaded
{
    public class ThreadSafeDictionary<TKey, TValue>
    {
        private Dictionary<TKey, TValue> _dict;
        private readonly object _dictLock = new object();

        // initializers ==============
        public ThreadSafeDictionary()
        {
            lock (_dictLock)
            {
                _dict = new Dictionary<TKey, TValue>();
            }
        }

        public ThreadSafeDictionary(int capacity)
        {
            lock (_dictLock)
            {
                _dict = new Dictionary<TKey, TValue>(capacity);
            }
        }
        // ===========================

        // Dictionary accessors ======
        public TValue this[TKey key]
        {
            // Throws KeyNotFoundException for a missing key, as the inner Dictionary does;
            // TryGetValue avoids that.
            get
            {
                TValue value;
                lock (_dictLock)
                {
                    value = _dict[key];
                }
                return value;
            }
            // Overwrites an existing key, whereas Add throws ArgumentException on a duplicate key.
            set
            {
                lock (_dictLock)
                {
                    _dict[key] = value;
                }
            }
        }
        // ===========================

        // methods porting ===========
        public bool TryGetValue(TKey key, out TValue value)
        {
            bool success;
            lock (_dictLock)
            {
                success = _dict.TryGetValue(key, out value);
            }
            return success;
        }

        public void Add(TKey key, TValue value)
        {
            lock (_dictLock)
            {
                _dict.Add(key, value);
            }
        }

        public void Remove(TKey key)
        {
            // A missing key is ignored, since Dictionary.Remove only returns false in that case.
            lock (_dictLock)
            {
                _dict.Remove(key);
            }
        }

        public bool ContainsKey(TKey key)
        {
            bool success;
            lock (_dictLock)
            {
                success = _dict.ContainsKey(key);
            }
            return success;
        }

        /// <summary>
        /// Returns the inner dictionary itself, not a copy, so any use of the result bypasses the
        /// lock and must not overlap writes from other threads.
        /// </summary>
        public Dictionary<TKey, TValue> GetNotThreadSafeDictionary()
        {
            Dictionary<TKey, TValue> dict;
            lock (_dictLock)
            {
                dict = _dict;
            }
            return dict;
        }
        // ===========================
    }
}
