/*
 * Exception reporting that a parent ID is not compatible, composing its message from the stored ID
 * each time it is read.
 */
using System;
using System.Runtime.Serialization;

namespace MellaRix.Tools
{
    [Serializable]
    class ParentNotCompatibleException : Exception
    {
        /// <summary>
        /// For example, parentID 7 yields "ParentID 7 is not compatible".
        /// </summary>
        public override string Message => "ParentID " + _parentID + " is not compatible";

        public ParentNotCompatibleException(int parentID) {
            _parentID = parentID;
        }

        protected ParentNotCompatibleException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        private int _parentID;
    }
}
