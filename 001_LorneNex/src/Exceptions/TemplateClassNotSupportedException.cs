/*
 * An internal exception that names a type and the generic type it was used with. The message reads
 * "Class X is not supported for generic class Y".
 */
using System;

namespace LorneNex.Exceptions
{
    class TemplateClassNotSupportedException : Exception
    {
        string Class, GenericClass;
        public TemplateClassNotSupportedException(Type genericType, Type type)
        {
            this.GenericClass = genericType.Name;
            this.Class = type.Name;
        }
        public override string Message
        {
            get { return "Class " + Class + " is not supported for generic class " + GenericClass; }
        }
    }
}
