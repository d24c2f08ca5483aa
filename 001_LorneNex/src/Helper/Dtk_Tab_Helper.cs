/*
 * Declares static Cdecl entry points into the native wrapper library for tab containers of seven
 * element kinds: mesh pointers, Int32, IDs, strings, chars, property pointers and curves. Each
 * kind has the same four calls. An init returns a new container pointer, a destroy takes that
 * pointer back, an indexed getter reads one element, and a size query reports the count. The class
 * holds no state, so the caller keeps the container pointer between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex.Helper
{
    public class Dtk_Tab_Helper
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_INIT_WITH_DTKMESHPTR();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Dtk_tab_DESTROY_WITH_DTKMESHPTR(IntPtr meshes);

        /// <summary>
        /// Nothing here compares index with Dtk_tab_DTKMESHPTR_Size. A caller that wants a checked
        /// read compares first; for example, when the size is 4, only indexes 0 to 3 are in range.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_DTKMESHPTR_GetElement(IntPtr meshes, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Dtk_tab_DTKMESHPTR_Size(IntPtr meshes);

        /// <summary>
        /// Int32 containers use the same init, destroy, element and size pattern as mesh pointers.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_INIT_WITH_DTKINT32();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Dtk_tab_DESTROY_WITH_DTKINT32(IntPtr ints);

        /// <summary>
        /// Returns an IntPtr rather than an int, so each Int32 element arrives as a native pointer,
        /// not as a number.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_DTKINT32_GetElement(IntPtr ints, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Dtk_tab_DTKINT32_Size(IntPtr ints);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_INIT_WITH_DTKID();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Dtk_tab_DESTROY_WITH_DTKID(IntPtr ints);

        /// <summary>
        /// As with the Int32 getter, an ID element comes back as an IntPtr.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention =CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_DTKID_GetElement(IntPtr ints, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention =CallingConvention.Cdecl)]
        public static extern int Dtk_tab_DTKID_Size(IntPtr ints);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_INIT_WITH_DTKSTRING();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Dtk_tab_DESTROY_WITH_DTKSTRING(IntPtr strings);

        /// <summary>
        /// String elements also come back as IntPtr values, not as managed strings.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_DTKSTRING_GetElement(IntPtr strings, int index);

        [DllImport("DtkApiWrapper.dll",  CallingConvention = CallingConvention.Cdecl)]
        public static extern int Dtk_tab_DTKSTRING_Size(IntPtr strings);

        /// <summary>
        /// Char containers follow the same init, destroy, element and size pattern as the other
        /// kinds.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_INIT_WITH_CHAR();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Dtk_tab_DESTROY_WITH_CHAR(IntPtr chars);

        /// <summary>
        /// This is the one getter here that returns the element value itself rather than a pointer;
        /// it is marshalled as a .NET char.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern char Dtk_tab_CHAR_GetElement(IntPtr chars, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Dtk_tab_CHAR_Size(IntPtr chars);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_INIT_WITH_DTKPROPERTIESPTR();

        /// <summary>
        /// Each destroy takes the container pointer returned by the init of the same kind; here
        /// that is Dtk_tab_INIT_WITH_DTKPROPERTIESPTR.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Dtk_tab_DESTROY_WITH_DTKPROPERTIESPTR(IntPtr properties);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_DTKPROPERTIESPTR_GetElement(IntPtr properties, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Dtk_tab_DTKPROPERTIESPTR_Size(IntPtr properties);

        /// <summary>
        /// Curve containers have their own init, destroy, getter and size calls, and the getter
        /// returns each curve as an IntPtr.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_INIT_WITH_CURVE();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Dtk_tab_DESTROY_WITH_CURVE(IntPtr curves);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Dtk_tab_CURVE_GetElement(IntPtr curves, int index);

        /// <summary>
        /// Returns the number of elements in the curve container. The usable indexes for
        /// Dtk_tab_CURVE_GetElement run from 0 to this value minus 1.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Dtk_tab_CURVE_Size(IntPtr curves);
    }
}
