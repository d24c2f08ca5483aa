using System;

namespace CAD2VR.UnityExport
{
    /// <summary>
    /// Indicates exceptions, that concern a cache instance.
    /// </summary>
    public abstract class CacheException : Exception
    {
        /// <summary>
        /// Protected so derived exceptions can put the id into their Message.
        /// </summary>
        protected int _id;

        /// <summary>
        /// Creates a new cache exception with the corresponding id.
        /// </summary>
        /// <param name="id">The id of the object, that is related to the exception.</param>
        public CacheException(int id)
        {
            _id = id;
        }
    }
}
