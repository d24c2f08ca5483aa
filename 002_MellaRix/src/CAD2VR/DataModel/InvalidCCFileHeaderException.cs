/*
 * Declares an exception type that adds no state or behavior, forwarding each of its four
 * constructors to the matching System.Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace CAD2VR.DataModel
{
    public class InvalidCCFileHeaderException : Exception
    {
        public InvalidCCFileHeaderException()
        {
        }

        public InvalidCCFileHeaderException(string message) : base(message)
        {
        }

        /// <summary>
        /// Used by runtime serialization to rebuild the exception from its stored data.
        /// </summary>
        protected InvalidCCFileHeaderException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public InvalidCCFileHeaderException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
