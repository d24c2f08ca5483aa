using System.Collections.Generic;
using CAD2VR.DataModel.Data.Collider;

namespace CAD2VR.UnityExport
{
    /// <summary>
    /// Represents a cache for imported objects from ImportWithCache with a given ID to link it to imported objects.
    /// </summary>
    /// <typeparam name="T">The type of the imported object.</typeparam>
    public class ImportCache<T>
    {
        /// <summary>
        /// Keyed by import id. Each id maps to exactly one object, and the public methods prevent
        /// silent overwrites.
        /// </summary>
        private Dictionary<int, T> _cache;

        /// <summary>
        /// Creates a new instance of ImportCache.
        /// </summary>
        public ImportCache()
        {
            _cache = new();
        }

        /// <summary>
        /// Gets called to add an object with the corresponding id to the cache.
        /// </summary>
        /// <param name="id">The id of the object to cache to identify it.</param>
        /// <param name="obj">The object to cache.</param>
        /// <exception cref="ItemAlreadyCachedException">If the corresponding object is already cached.</exception>
        public void Add(int id, T obj)
        {
            // Duplicate ids throw instead of replacing the entry, so re-importing an id requires a
            // Remove first.
            if (!IsCached(id))
            {
                _cache.Add(id, obj);
            }
            else
            {
                throw new ItemAlreadyCachedException(id);
            }
        }

        /// <summary>
        /// Gets called to check if the corresponding object is cached.
        /// </summary>
        /// <param name="id">The id of the object cached object to check.</param>
        /// <returns>True if the object was cached with the id, else false.</returns>
        public bool IsCached(int id)
        {
            return _cache.ContainsKey(id);
        }

        /// <summary>
        /// Gets the cached object by the given id.
        /// </summary>
        /// <param name="id">The id of the object to get from the cache.</param>
        /// <returns>The cached object.</returns>
        /// <exception cref="ItemNotCachedException">If no object was added with the given id.</exception>
        public T Get(int id)
        {
            if (IsCached(id))
            {
                return _cache[id];
            }
            else
            {
                // Throws a cache-specific exception instead of KeyNotFoundException, so callers
                // can catch CacheException.
                throw new ItemNotCachedException(id);
            }
        }

        /// <summary>
        /// Removes a cached object from the cache.
        /// </summary>
        /// <param name="id">The id of the object where the object should get removed.</param>
        /// <exception cref="ItemNotCachedException">If no object was added with the given id.</exception>
        public void Remove(int id)
        {
            if (IsCached(id))
            {
                _cache.Remove(id);
            }
            else
            {
                // Removing an id that is absent is treated as an error, not ignored.
                throw new ItemNotCachedException(id);
            }
        }

        /// <summary>
        /// Clears the whole cache.
        /// </summary>
        public void Clear()
        {
            _cache.Clear();
        }
    }
}
