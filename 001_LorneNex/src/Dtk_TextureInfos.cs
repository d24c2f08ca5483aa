/*
 * Wraps one native texture description and exposes it as read-only getters, each guarded by
 * CheckClass before a single native call on Pointer. Scales, offsets and the rotation angle return
 * as doubles, the mapping type as a raw int, and the four flip and repeat flags as bools.
 * GetImagePath routes a native string through a temporary Dtk_String, while GetTextureImage and
 * GetTransfo wrap their returned pointers in new Dtk_Picture and Dtk_Transfo objects. The pointer
 * comes from the native init in the parameterless constructor or from a caller, and DisposePointer
 * hands it to the native destroy call.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <summary>   
    /// Class describing the texture infos: type of mapping, rotation angle,...<br/>
    /// </summary>
    public class Dtk_TextureInfos : DtkBaseClass, IDtk_TextureInfos, IPInvokeWrapper
    {
        #region DLL_Imports
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_TextureInfos_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_TextureInfos_DESTROY(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_TextureInfos_IsNull(IntPtr textureInfos);

        /// <summary>
        /// Returns a pointer to a native string object rather than a marshalled string;
        /// GetImagePath turns it into a managed string.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_TextureInfos_GetImagePath(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextureInfos_GetImageSize(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_TextureInfos_GetMappingType(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextureInfos_GetRotateAngle(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_TextureInfos_GetTextureImage(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_TextureInfos_GetTransfo(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextureInfos_GetUOffset(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextureInfos_GetUScale(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextureInfos_GetVOffset(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_TextureInfos_GetVScale(IntPtr textureInfos);

        /// <summary>
        /// With no MarshalAs attribute, this bool result follows the default P/Invoke rule for
        /// bool, a four-byte Win32 BOOL where any non-zero value reads as true; the same holds for
        /// the other three flag imports.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_TextureInfos_IsUFlipped(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_TextureInfos_IsURepeat(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_TextureInfos_IsVFlipped(IntPtr textureInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_TextureInfos_IsVRepeat(IntPtr textureInfos);
        #endregion

        /// <summary>
        /// Creates a new native texture-info object and keeps its pointer.
        /// </summary>
        public Dtk_TextureInfos()
        {
            Pointer = Dtk_TextureInfos_INIT();
        }

        /// <summary>
        /// Adopts an existing native pointer as it is; no native init runs on this path.
        /// </summary>
        public Dtk_TextureInfos(IntPtr ptr)
        {
            Pointer = ptr;
        }

        /// <summary>     
        /// Gets the texture image path.<br/>
        /// </summary>
        public string GetImagePath()
        {
            CheckClass();
            // The native pointer is wrapped so that GetValue can produce a managed string; the
            // wrapper is disposed before returning, leaving only the managed string with the
            // caller.
            Dtk_String str = new Dtk_String(Dtk_TextureInfos_GetImagePath(Pointer));
            string output = str.GetValue();
            str.Dispose();
            return output;
        }

        /// <summary> 
        /// Gets the size of the image.<br/>
        /// </summary>
        public double GetImageSize()
        {
            CheckClass();
            return Dtk_TextureInfos_GetImageSize(Pointer);
        }

        /// <summary>    
        /// Gets the type of mapping.<br/>
        /// </summary>
        public int GetMappingType()
        {
            // The mapping type is returned as a plain int; no enum translation is done here.
            CheckClass();
            return Dtk_TextureInfos_GetMappingType(Pointer);
        }

        /// <summary>    
        /// Gets the rotation angle.<br/>
        /// </summary>
        public double GetRotateAngle()
        {
            CheckClass();
            return Dtk_TextureInfos_GetRotateAngle(Pointer);
        }

        /// <summary>  
        /// Gets the texture in the format image.<br/>
        /// </summary>
        public IDtk_Picture GetTextureImage()
        {
            CheckClass();
            // A new Dtk_Picture wraps the returned pointer on every call, so callers get a
            // separate wrapper each time.
            return new Dtk_Picture(Dtk_TextureInfos_GetTextureImage(Pointer));
        }

        /// <summary>     
        /// Gets the 2D transformation.<br/>
        /// </summary>
        public IDtk_Transfo GetTransfo()
        {
            CheckClass();
            // Same pattern as GetTextureImage: the returned pointer is placed in a new
            // Dtk_Transfo, whose getters then read scale, origin and axes.
            return new Dtk_Transfo(Dtk_TextureInfos_GetTransfo(Pointer));
        }

        /// <summary>    
        /// Gets the texture offset u.<br/>
        /// </summary>
        public double GetUOffset()
        {
            // The U and V offsets and scales are four separate native reads; they are not combined
            // or normalised on the managed side.
            CheckClass();
            return Dtk_TextureInfos_GetUOffset(Pointer);
        }

        /// <summary>     
        /// Gets the texture scale U.<br/>
        /// </summary>
        public double GetUScale()
        {
            CheckClass();
            return Dtk_TextureInfos_GetUScale(Pointer);
        }

        /// <summary>    
        /// Gets the texture offset V.<br/>
        /// </summary>
        public double GetVOffset()
        {
            CheckClass();
            return Dtk_TextureInfos_GetVOffset(Pointer);
        }

        /// <summary>     
        /// Gets the texture scale V.<br/>
        /// </summary>
        public double GetVScale()
        {
            CheckClass();
            return Dtk_TextureInfos_GetVScale(Pointer);
        }

        /// <summary>    
        /// Determines if the image is flipped horizontally.<br/>
        /// </summary>
        public bool IsUFlipped()
        {
            // Flip and repeat flags are read per axis, U then V, each through its own native call.
            CheckClass();
            return Dtk_TextureInfos_IsUFlipped(Pointer);
        }

        /// <summary>     
        /// Determines if the texture repeat U is active.<br/>
        /// </summary>
        public bool IsURepeat()
        {
            CheckClass();
            return Dtk_TextureInfos_IsURepeat(Pointer);
        }

        /// <summary>     
        /// Determines if the image is flipped vertically.<br/>
        /// </summary>
        public bool IsVFlipped()
        {
            CheckClass();
            return Dtk_TextureInfos_IsVFlipped(Pointer);
        }

        /// <summary>     
        /// Determines if the texture repeat V is active.<br/>
        /// </summary>
        public bool IsVRepeat()
        {
            CheckClass();
            return Dtk_TextureInfos_IsVRepeat(Pointer);
        }

        public override bool IsNull()
        {
            // The short-circuit || means the native IsNull is reached only when IsPtrNull returns
            // false.
            return IsPtrNull(Pointer) || Dtk_TextureInfos_IsNull(Pointer);
        }

        protected override void DisposePointer()
        {
            // Hands Pointer to the native destroy function; this is the only native release in the
            // class.
            Dtk_TextureInfos_DESTROY(Pointer);
        }
    }
}
