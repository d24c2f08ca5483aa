/*
 * Wraps a native oriented 2D bounding box handle, giving its centre point, two lengths and two
 * local direction vectors. The point and directions come back as new Dtk_Pnt and Dtk_Dir wrappers
 * around native handles, one per call. The lengths come back as plain doubles. Each getter calls
 * CheckClass before touching Pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
	public class Dtk_Oriented2dBBox:DtkBaseClass, IDtk_Oriented2dBBox, IPInvokeWrapper, System.IDisposable
	{
		#region PINVOKE Declarations
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Oriented2dBBox_INIT ();

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Oriented2dBBox_DESTROY (System.IntPtr bbox);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_Oriented2dBBox_IsNull (System.IntPtr bbox);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Oriented2dBBox_GetMiddleCenterPoint (System.IntPtr bbox);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double Dtk_Oriented2dBBox_GetXLength (System.IntPtr bbox);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double Dtk_Oriented2dBBox_GetYLength (System.IntPtr bbox);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Oriented2dBBox_XLocalVector (System.IntPtr bbox);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Oriented2dBBox_YLocalVector (System.IntPtr bbox);
		#endregion
		#region Constructors
		/// <summary>
		/// Allocates a new native box through INIT. The IntPtr overload adopts a handle created
		/// elsewhere without calling INIT.
		/// </summary>
		public Dtk_Oriented2dBBox ():base()
		{
			Pointer = Dtk_Oriented2dBBox_INIT ();
		}

		public Dtk_Oriented2dBBox (System.IntPtr ptr):base()
		{
			Pointer = ptr;
		}
		#endregion
		#region API extensions
		/// <summary>
		/// The || short-circuits, so the native IsNull check runs only when IsPtrNull returns
		/// false.
		/// </summary>
		public override bool IsNull ()
		{
			return IsPtrNull (Pointer) || Dtk_Oriented2dBBox_IsNull (Pointer);
		}
		#endregion


		// Public API Methods
		public IDtk_Pnt GetMiddleCenterPoint ()
		{
			CheckClass ();

			return new Dtk_Pnt (Dtk_Oriented2dBBox_GetMiddleCenterPoint (Pointer));
		}

		public double GetXLength ()
		{
			CheckClass ();
			return Dtk_Oriented2dBBox_GetXLength (Pointer);
		}

		public double GetYLength ()
		{
			CheckClass ();
			return Dtk_Oriented2dBBox_GetYLength (Pointer);
		}

		/// <summary>
		/// Each call wraps a fresh native direction handle, so two calls yield two independent
		/// Dtk_Dir objects.
		/// </summary>
		public IDtk_Dir XLocalVector ()
		{
			CheckClass ();
			return new Dtk_Dir (Dtk_Oriented2dBBox_XLocalVector (Pointer));
		}

		public IDtk_Dir YLocalVector ()
		{
			CheckClass ();
			return new Dtk_Dir (Dtk_Oriented2dBBox_YLocalVector (Pointer));
		}

		/// <summary>
		/// Passes the box handle to the native destroy function.
		/// </summary>
		protected override void DisposePointer ()
		{
			Dtk_Oriented2dBBox_DESTROY (Pointer);
		}
	}
}
