/*
 * An exception that records only the offending type's name. Its message is "Passed an invalid
 * value " followed by that name.
 */
using System;

namespace LorneNex.Exceptions
{
    public class ApiInvalidValueException : Exception
    {
        private string Class;
        public ApiInvalidValueException(Type type)
        {
            this.Class = type.Name;
        }
        public override string Message
        {
            get { return "Passed an invalid value " + Class; }
        }
    }
}
