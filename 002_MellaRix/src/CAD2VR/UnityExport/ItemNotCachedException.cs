namespace CAD2VR.UnityExport
{
    /// <summary>
    /// Is thrown, whenever an item in the cache was requested or removed,
    /// although no object with the id was added to the cache.
    /// </summary>
    public class ItemNotCachedException : CacheException
    {
        public ItemNotCachedException(int id)
            : base(id)
        {
        }

        /// <summary>
        /// The id is the only context carried; no inner exception or cache reference is kept.
        /// </summary>
        public override string Message => $"ID {_id} not found in cache";
    }
}
