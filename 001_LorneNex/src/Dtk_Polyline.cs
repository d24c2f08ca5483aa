/*
 * Wraps a native polyline handle whose points are read by index or all at once. Each point is
 * returned as a Dtk_Pnt that adopts the native point handle. GetNumPoints supplies the count used
 * for the range test in Point and for the loop bound in GetAllPoints.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
	public class Dtk_Polyline :DtkBaseClass, IDtk_Polyline, IPInvokeWrapper, System.IDisposable
	{
		#region PINVOKE Declarations
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Polyline_INIT ();

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Polyline_DESTROY (System.IntPtr ptr);

		/// <summary>
		/// The native bool result is marshaled as a single byte: zero reads as false and any other
		/// value as true.
		/// </summary>
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs (UnmanagedType.I1)]
		private static extern bool Dtk_Polyline_IsNull (System.IntPtr ptr);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Polyline_GetNumPoints (System.IntPtr ptr);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Polyline_Point (System.IntPtr ptr, int index);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Polyline_GetInfo (System.IntPtr ptr);
		#endregion

		#region Constructors
		public Dtk_Polyline ():base()
		{
			Pointer = Dtk_Polyline_INIT ();
		}

		public Dtk_Polyline (System.IntPtr ptr):base()
		{
			Pointer = ptr;
		}
		#endregion
		#region IDtk_Polyline Methods
		public int GetNumPoints ()
		{
			CheckClass ();
			return Dtk_Polyline_GetNumPoints (Pointer);
		}

		/// <summary>
		/// Point reads the count again through GetNumPoints for its range test. With 4 points,
		/// indices 0 to 3 pass and 4 fails.
		/// </summary>
		public IDtk_Pnt Point (int index)
		{
			CheckClass ();
			CheckIntParam ((0 <= index) && (index < GetNumPoints ()));

			return new Dtk_Pnt (Dtk_Polyline_Point (Pointer, index));
		}
		public IDtk_Pnt[] GetAllPoints ()
		{
			CheckClass ();
			// The count is read once, and the loop calls the native Point entry directly, skipping
			// the per-index test that Point performs. A count of 0 gives an empty array. The
			// Dtk_Pnt array is returned as IDtk_Pnt[] through array covariance.
			int numPoints = GetNumPoints ();
			Dtk_Pnt[] points = new Dtk_Pnt[numPoints];
			for (int i = 0; i < numPoints; ++i) {
				points [i] = new Dtk_Pnt (Dtk_Polyline_Point (Pointer, i));
			}

			return points;
		}

		public IDtk_Info GetInfo ()
		{
			CheckClass ();
			return new Dtk_Info (Dtk_Polyline_GetInfo (Pointer));
		}
		#endregion
		#region API extensions
		/// <summary>
		/// The || short-circuits, so Dtk_Polyline_IsNull runs only when IsPtrNull returns false.
		/// </summary>
		public override bool IsNull ()
		{
			return IsPtrNull (Pointer) || Dtk_Polyline_IsNull (Pointer);
		}

		protected override void DisposePointer ()
		{
			Dtk_Polyline_DESTROY (Pointer);
		}
		#endregion
	}
}
