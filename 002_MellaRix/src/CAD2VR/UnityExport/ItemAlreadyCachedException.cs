namespace CAD2VR.UnityExport
{
    /// <summary>
    /// Is thrown, whenever an item was added to the cache
    /// although item with the same id was already added.
    /// </summary>
    public class ItemAlreadyCachedException : CacheException
    {
        public ItemAlreadyCachedException(int id)
            : base(id)
        {
        }

        public override string Message => $"ID {_id} is already cached";
    }
}
