/*
 * Wraps one native text style object and reads its properties through getters that each call
 * CheckClass and then a single native function on Pointer. An instance either owns a style it
 * created through the parameterless constructor or wraps a pointer handed to it, and
 * DisposePointer gives that pointer to the native destroy call. Numeric settings come back as
 * doubles, while Attributes, FontStyle and Justification return raw ints with no enum mapping, and
 * Font wraps the returned pointer in a new Dtk_Font.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <summary>  
    /// Class defining a text style that can be modified from scripts <br/>
    /// It gives access to the attributes defining a text (character width and height, spacing and so on)<br/>
    /// </summary>
    public class Dtk_TextStyle : DtkBaseClass, IDtk_TextStyle, IPInvokeWrapper
    {
        #region DLLImports
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_TextStyle_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_TextStyle_DESTROY(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_TextStyle_IsNull(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_TextStyle_Attributes(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextStyle_CharHeight(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextStyle_CharWidth(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextStyle_CharSpacing(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_TextStyle_Font(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_TextStyle_FontStyle(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_TextStyle_Justification(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextStyle_LineSpacing(IntPtr ptr);
        
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextStyle_Pitch(IntPtr ptr);
        
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextStyle_Ratio(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextStyle_Slant(IntPtr ptr);
        #endregion

        /// <summary>
        /// Asks the native library for a new style object and stores its pointer.
        /// </summary>
        public Dtk_TextStyle()
        {
            Pointer = Dtk_TextStyle_INIT();
        }

        /// <summary>
        /// Wraps a pointer obtained elsewhere, for example from Dtk_Text.TextStyle, without calling
        /// the native init.
        /// </summary>
        public Dtk_TextStyle(IntPtr ptr)
        {
            Pointer = ptr;
        }

        /// <summary>
        /// The int is returned as the native side gives it; no flags are decoded here.
        /// </summary>
        public int Attributes()
        {
            CheckClass();
            return Dtk_TextStyle_Attributes(Pointer);
        }

        /// <summary>
        /// Width and height are separate native reads; no ratio between them is computed on the
        /// managed side.
        /// </summary>
        public double CharWidth()
        {
            CheckClass();
            return Dtk_TextStyle_CharWidth(Pointer);
        }

        public double CharHeight()
        {
            CheckClass();
            return Dtk_TextStyle_CharHeight(Pointer);
        }

        public double CharSpacing()
        {
            CheckClass();
            return Dtk_TextStyle_CharSpacing(Pointer);
        }

        /// <summary>
        /// Each call builds a fresh Dtk_Font around the pointer the native call returns, so two
        /// calls give two distinct wrapper objects.
        /// </summary>
        public IDtk_Font Font()
        {
            CheckClass();
            return new Dtk_Font(Dtk_TextStyle_Font(Pointer));
        }

        public int FontStyle()
        {
            CheckClass();
            return Dtk_TextStyle_FontStyle(Pointer);
        }

        public int Justification()
        {
            CheckClass();
            return Dtk_TextStyle_Justification(Pointer);
        }

        public double LineSpacing()
        {
            CheckClass();
            return Dtk_TextStyle_LineSpacing(Pointer);
        }

        public double Pitch()
        {
            CheckClass();
            return Dtk_TextStyle_Pitch(Pointer);
        }

        public double Ratio()
        {
            CheckClass();
            return Dtk_TextStyle_Ratio(Pointer);
        }

        public double Slant()
        {
            CheckClass();
            return Dtk_TextStyle_Slant(Pointer);
        }

        /// <summary>
        /// Because || short-circuits, the native IsNull check runs only when IsPtrNull returns
        /// false for Pointer.
        /// </summary>
        public override bool IsNull()
        {
            return IsPtrNull(Pointer) || Dtk_TextStyle_IsNull(Pointer);
        }

        /// <summary>
        /// Override of the base class hook; it passes Pointer to the native destroy function and
        /// does nothing else.
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_TextStyle_DESTROY(Pointer);
        }
    }
}
