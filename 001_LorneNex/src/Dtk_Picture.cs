using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <summary>
    /// Wraps an embedded picture. DisposePointer is empty, so disposing this wrapper never frees
    /// the native picture, even one created by the parameterless constructor.
    /// </summary>
    public class Dtk_Picture:DtkBaseClass, IDtk_Picture, IPInvokeWrapper, System.IDisposable
    {
        #region PINVOKE Declarations
        [DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr Dtk_Picture_INIT ();

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Picture_DESTROY (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Picture_File (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Picture_FileType (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double Dtk_Picture_MetricHeight (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double Dtk_Picture_MetricWidth (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Picture_Origin (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Picture_PixelHeight (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Picture_PixelWidth (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double Dtk_Picture_ScaleX (System.IntPtr picture);
        
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double Dtk_Picture_ScaleY (System.IntPtr picture);
        #endregion
        #region Constructors
        public Dtk_Picture ():base()
        {
            Pointer = Dtk_Picture_INIT ();
        }
        
        public Dtk_Picture (System.IntPtr ptr):base()
        {
            Pointer = ptr;
        }
        #endregion
        #region API extensions

        protected override void DisposePointer ()
        {
        }
        #endregion

        /// <summary>
        /// Returns a new Dtk_Tab over the file bytes, and the caller must dispose it.
        /// </summary>
        public IDtk_Tab<char> File ()
        {
            CheckClass ();
            return new Dtk_Tab<char>(Dtk_Picture_File(Pointer));
		}

		/// <summary>
		/// Convenient method for getting file content as byte array rather than as a char array.
		/// Each char is converted to a single byte.
		/// </summary>
		/// <returns>Byte array</returns>
		public byte[] FileAsByteArray() {
			// FileAsByteArray has no CheckClass of its own. The check happens inside File.
			var tab = File();
			int size = tab.GetSize();
            byte[] res = new byte[size];
			// Convert.ToByte(char) throws OverflowException for any char above 255. In that case
			// tab.Dispose is skipped, because it is not in a finally block.
			for (int i = 0; i != size; ++i) {
				res[i] = Convert.ToByte(tab.GetElement(i));
			}
			// The table is freed only after every element has been copied into the managed array.
			tab.Dispose();
			return res;
		}

		/// <summary>
		/// Convenient method for getting the image's filetype.
		/// </summary>
		/// <returns>Filetype</returns>
		public int FileType() {
			CheckClass ();
			return Dtk_Picture_FileType (Pointer);
		}

		/// <summary>
		/// Convenient method for getting the picture's metric height.
		/// </summary>
		/// <returns>Metric height</returns>
		public double MetricHeight() {
			CheckClass ();
			return Dtk_Picture_MetricHeight (Pointer);
		}

		/// <summary>
		/// Convenient method for getting the picture's metric width.
		/// </summary>
		/// <returns>Metric width</returns>
		public double MetricWidth() {
			CheckClass ();
			return Dtk_Picture_MetricWidth (Pointer);
		}

		/// <summary>
		/// Every call allocates a new Dtk_Pnt, which the caller owns.
		/// </summary>
		public IDtk_Pnt Origin() {
			CheckClass ();
			return new Dtk_Pnt(Dtk_Picture_Origin(Pointer));
		}

		/// <summary>
		/// Convenient method for getting the picture's pixel height.
		/// </summary>
		/// <returns>Pixel height</returns>
		public int PixelHeight() {
			CheckClass ();
			return Dtk_Picture_PixelHeight (Pointer);
		}

		/// <summary>
		/// Convenient method for getting the picture's pixel width.
		/// </summary>
		/// <returns>Pixel width</returns>
		public int PixelWidth() {
			CheckClass ();
			return Dtk_Picture_PixelWidth (Pointer);
		}

		public double ScaleX() {
			CheckClass ();
			return Dtk_Picture_ScaleX (Pointer);
		}

		public double ScaleY() {
			CheckClass ();
			return Dtk_Picture_ScaleY (Pointer);
		}
    }
}
