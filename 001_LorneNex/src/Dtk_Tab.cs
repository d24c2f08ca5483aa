/*
 * Provides one generic wrapper over several native array types, chosen by the type argument T. The
 * constructors first check T against a fixed set of supported types, then allocate or adopt a
 * native array. Every later operation switches on the simple name of T to pick the matching native
 * function from Dtk_Tab_Helper: creation, size, element access and destruction. For that reason
 * the supported set and each switch must list the same types. Elements come back as new wrapper
 * objects, except char, which is returned directly.
 */
using System;
using System.Collections.Generic;
using LorneNex.Helper;
using static LorneNex.Helper.Dtk_Tab_Helper;
using LorneNex.Exceptions;

namespace LorneNex
{
    public class Dtk_Tab<T> : DtkBaseClass, IDtk_Tab<T>
    {
        /// <summary>
        /// Lookup is by exact type, so T must be the interface: Dtk_Tab&lt;IDtk_String&gt; is
        /// accepted and Dtk_Tab&lt;Dtk_String&gt; is refused. typeof(System.Char) and typeof(char)
        /// are the same type, so the set holds seven entries.
        /// </summary>
        private HashSet<System.Type> validTemplateClasses =
            new HashSet<System.Type>
            {
                typeof(IDtk_Mesh),
                typeof(IDtk_Int32),
                typeof(IDtk_ID),
                typeof(IDtk_String),
                typeof(System.Char),
                typeof(char),
                typeof(IDtk_Properties),
                typeof(IDtk_Curve),
            };
        
        public Dtk_Tab()
        {
            // Validation comes before InitType, so an unsupported T throws before any native array
            // is allocated.
            CheckTemplateValid();
            Pointer = InitType();
        }

        public Dtk_Tab(IntPtr ptr)
        {
            // The check also runs when adopting a pointer, so an unsupported T throws and the
            // pointer is never stored.
            CheckTemplateValid();
            Pointer = ptr;
        }

        protected override void DisposePointer()
        {
            DisposeType();
        }

        private bool CheckTemplateValid()
        {
            // When the check fails the method throws, so any value it returns is true.
            bool valid = validTemplateClasses.Contains(typeof(T));
            if (!valid)
            {
                throw new TemplateClassNotSupportedException(GetType(), typeof(T));
            }
            return valid;
        }

        public string GetTemplateClassName()
        {
            // Returns the simple name without its namespace. For Dtk_Tab<IDtk_Mesh> it is
            // "IDtk_Mesh", which the switches compare against nameof values.
            return typeof(T).Name;
        }

        public int GetSize()
        {
            return GetSizeType();
        }

        public T GetElement(int index)
        {
            // The boxed result of GetElementType is cast to T. For char this unboxes the value;
            // for the other types it casts the new wrapper to its interface.
            return (T)GetElementType(index);
        }

        private IntPtr InitType()
        {
            // The case labels must match the names in validTemplateClasses. A type added to the
            // set but not here reaches the default branch and throws.
            switch (GetTemplateClassName())
            {
                case nameof(IDtk_Mesh):
                    return Dtk_tab_INIT_WITH_DTKMESHPTR();
                case nameof(IDtk_Int32):
                    return Dtk_tab_INIT_WITH_DTKINT32();
                case nameof(IDtk_ID):
                    return Dtk_tab_INIT_WITH_DTKID();
                case nameof(IDtk_String):
                    return Dtk_tab_INIT_WITH_DTKSTRING();
                case "char":
                case (nameof(Char)):
                    return Dtk_tab_INIT_WITH_CHAR();
                case (nameof(IDtk_Properties)):
                    return Dtk_tab_INIT_WITH_DTKPROPERTIESPTR();
                case (nameof(IDtk_Curve)):
                    return Dtk_tab_INIT_WITH_CURVE();
                default:
                    throw new TemplateClassNotSupportedException(GetType(), typeof(T));
            }
        }


        private void DisposeType()
        {
            // Each array type has its own native destroy function, so the switch must pick the one
            // that matches the function InitType used to allocate the array.
            switch (GetTemplateClassName())
            {
                case nameof(IDtk_Mesh):
                    Dtk_tab_DESTROY_WITH_DTKMESHPTR(Pointer);
                    return;
                case nameof(IDtk_Int32):
                    Dtk_tab_DESTROY_WITH_DTKINT32(Pointer);
                    return;
                case nameof(IDtk_ID):
                    Dtk_tab_DESTROY_WITH_DTKID(Pointer);
                    return;
                case nameof(IDtk_String):
                    Dtk_tab_DESTROY_WITH_DTKSTRING(Pointer);
                    return;
                case "char":
                case (nameof(Char)):
                    Dtk_tab_DESTROY_WITH_CHAR(Pointer);
                    return;
                case (nameof(IDtk_Properties)):
                    Dtk_tab_DESTROY_WITH_DTKPROPERTIESPTR(Pointer);
                    return;
                case (nameof(IDtk_Curve)):
                    Dtk_tab_DESTROY_WITH_CURVE(Pointer);
                    return;
                default:
                    throw new TemplateClassNotSupportedException(GetType(),typeof(T));
            }
        }

        private int GetSizeType()
        {
            CheckClass();
            // For example, with T = IDtk_Int32 the name "IDtk_Int32" selects the Int32 size
            // function.
            switch (GetTemplateClassName())
            {
                case nameof(IDtk_Mesh):
                    return Dtk_tab_DTKMESHPTR_Size(Pointer);
                case nameof(IDtk_Int32):
                    return Dtk_tab_DTKINT32_Size(Pointer);
                case nameof(IDtk_ID):
                    return Dtk_tab_DTKID_Size(Pointer);
                case nameof(IDtk_String):
                    return Dtk_tab_DTKSTRING_Size(Pointer);
                case "char":
                case (nameof(Char)):
                    return Dtk_tab_CHAR_Size(Pointer);
                case (nameof(IDtk_Properties)):
                    return Dtk_tab_DTKPROPERTIESPTR_Size(Pointer);
                case (nameof(IDtk_Curve)):
                    return Dtk_tab_CURVE_Size(Pointer);
                default:
                    throw new TemplateClassNotSupportedException(GetType(), typeof(T));
            }
        }

        private object GetElementType( int index)
        {
            CheckClass();
            // Both bounds are checked here. With an empty array, every index is rejected.
            CheckIntParam(index >= 0 && index < GetSizeType());
            // Each call builds a fresh wrapper around the element pointer from the native array,
            // so two reads of the same index give two distinct objects.
            switch (GetTemplateClassName())
            {
                case nameof(IDtk_Mesh):
                    return new Dtk_Mesh(Dtk_tab_DTKMESHPTR_GetElement(Pointer,index));
                case nameof(IDtk_Int32):
                    return new Dtk_Int32(Dtk_tab_DTKINT32_GetElement(Pointer, index));
                case nameof(IDtk_ID):
                    return new Dtk_ID(Dtk_tab_DTKID_GetElement(Pointer, index));
                case nameof(IDtk_String):
                    return new Dtk_String(Dtk_tab_DTKSTRING_GetElement(Pointer, index));
                case "char":
                case (nameof(Char)):
                    return Dtk_tab_CHAR_GetElement(Pointer, index);
                case (nameof(IDtk_Properties)):
                    return new Dtk_Properties(Dtk_tab_DTKPROPERTIESPTR_GetElement(Pointer, index));
                case (nameof(IDtk_Curve)):
                    return new Dtk_Curve(Dtk_tab_CURVE_GetElement(Pointer, index));
                default:
                    throw new TemplateClassNotSupportedException(GetType(), typeof(T));
            }
        }

    }
}
