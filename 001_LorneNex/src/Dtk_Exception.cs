/*
 * Wraps a native DtkErrorStatus in an exception. ErrorCode casts the status to its integer value,
 * and Message returns the name of the status value.
 */
using System;

namespace LorneNex
{
    public class Dtk_Exception : Exception
    {
        private DtkErrorStatus _errorStatus;

        public Dtk_Exception(DtkErrorStatus errorStatus)
        {
            this._errorStatus = errorStatus;
        }
        public Int32 ErrorCode
        {
            get { return (Int32)this._errorStatus; }
        }

        public override string Message
        {
            get { return this._errorStatus.ToString(); }
        }
    }
}
