using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <summary>   
    /// Class managing text and gives some methods to handle those text object.<br/>
    /// </summary>
    public class Dtk_Text : DtkBaseClass, IDtk_Text, IPInvokeWrapper
    {
        #region DLLImports
        /// <summary>
        /// Creates a native text object that this wrapper owns and later frees through
        /// DisposePointer.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Text_DESTROY(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Text_IsNull(IntPtr text);

        /// <summary>
        /// CharSet affects only string parameters; the returned pointer is wrapped in a Dtk_String
        /// by Text().
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_Text(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_GetOuterBoundingBox(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_GetInnerBoundingBox(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_Text_GetOuterRotationAngle(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_Text_GetInnerRotationAngle(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_TextStyle(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_InnerLocation(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_OuterLocation(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_InnerXAxis(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_InnerYAxis(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Text_AnchorType(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Text_GetInfo(IntPtr text);
        #endregion

        /// <summary>
        /// Allocates a new native object; the wrapper owns it.
        /// </summary>
        public Dtk_Text() 
        {
            Pointer = Dtk_Text_INIT();
        }

        /// <summary>
        /// Wraps an existing native pointer without copying it, and disposal frees that pointer.
        /// </summary>
        public Dtk_Text(IntPtr ptr)
        {
            Pointer = ptr;
        }

        public override bool IsNull()
        {
            // The managed null check runs first so the native IsNull is never given a zero
            // pointer.
            return IsPtrNull(Pointer) ||Dtk_Text_IsNull(Pointer); 
        }

        /// <summary>  
        /// Gets the text contained in the Dtk_Text object.<br/>
        /// </summary>
        public String Text()
        {
            // Every accessor validates the wrapper first, so a null or disposed object fails here
            // instead of inside native code.
            CheckClass();

            String output = "";

            // The native string is wrapped and disposed right after its value is read, so only the
            // managed copy outlives this block.
            using (Dtk_String dtkstr = new Dtk_String(Dtk_Text_Text(Pointer)))
            {
                output = dtkstr.GetValue();
            }

            return output;
        }

        /// <summary>  
        /// Gets the 2D oriented bounding box, outer contour containing the text.<br/>
        /// </summary>
        public IDtk_Oriented2dBBox GetOuterBoundingBox()
        {
            CheckClass();
            // The returned box wraps a new native pointer and is a separate disposable wrapper.
            return new Dtk_Oriented2dBBox(Dtk_Text_GetOuterBoundingBox(Pointer));
        }

        /// <summary>  
        /// Gets the 2D oriented bounding box, inner contour containing the text.<br/>
        /// </summary>
        public IDtk_Oriented2dBBox GetInnerBoundingBox()
        {
            CheckClass();
            return new Dtk_Oriented2dBBox(Dtk_Text_GetInnerBoundingBox(Pointer));
        }

        /// <summary>   
        /// Gets the angle between the X axis and the text.<br/>
        /// </summary>
        public double GetOuterRotationAngle()
        {
            CheckClass();
            return Dtk_Text_GetOuterRotationAngle(Pointer);
        }

        /// <summary>  
        /// Gets the angle between the X axis and the text.<br/>
        /// </summary>
        public double GetInnerRotationAngle()
        {
            CheckClass();
            return Dtk_Text_GetInnerRotationAngle(Pointer);
        }

        /// <summary>
        /// Gets the style of the text.<br/>
        /// </summary>
        public IDtk_TextStyle TextStyle()
        {
            CheckClass();
            // The style is returned as a new wrapper around the pointer from native code;
            // disposing it frees that pointer.
            return new Dtk_TextStyle(Dtk_Text_TextStyle(Pointer));
        }

        /// <summary>  
        /// Gets the position of the Text.<br/>
        /// </summary>
        public IDtk_Pnt InnerLocation()
        {
            CheckClass();
            // The inner and outer locations come from separate native calls and may differ.
            return new Dtk_Pnt(Dtk_Text_InnerLocation(Pointer));
        }

        /// <summary>  
        /// Gets the position of the Text.<br/>
        /// </summary>
        public IDtk_Pnt OuterLocation()
        {
            CheckClass();
            return new Dtk_Pnt(Dtk_Text_OuterLocation(Pointer));
        }

        /// <summary>  
        /// Gets the position of the x symmetry axis for the text.<br/>
        /// </summary>
        public IDtk_Dir InnerXAxis()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Text_InnerXAxis(Pointer));
        }

        /// <summary>   
        /// Gets the position of the y symmetry axis for the text.<br/>
        /// </summary>
        public IDtk_Dir InnerYAxis()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Text_InnerYAxis(Pointer));
        }

        /// <summary>    Gets the informations added by the CAD importers, cf Module_CADINFOS.Read into the file.<br/>
        /// </summary>
        public IDtk_Info GetInfo()
        {
            CheckClass();
            return new Dtk_Info(Dtk_Text_GetInfo(Pointer));
        }

        /// <summary>
        /// Returns the raw native anchor code as an int, without mapping it to an enum.
        /// </summary>
        public int AnchorType()
        {
            CheckClass();
            return Dtk_Text_AnchorType(Pointer);
        }

        /// <summary>
        /// Frees the native object; called from the base class disposal path.
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_Text_DESTROY(Pointer);
        }
    }
}
