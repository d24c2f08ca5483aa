/*
 * An exception that stores a type's name at construction. Its message is "Passed an invalid value
 * " followed by that name.
 */
using System;

namespace LorneNex.Exceptions
{
    public class ApiNullpointerException : Exception
    {
        private string Class;
        public ApiNullpointerException(Type type)
        {
            this.Class = type.Name;
        }
        public override string Message
        {
            get { return "Passed an invalid value " + Class; }
        }
    }
}
