/*
 * Wraps a native point handle with three coordinates. GetCoord reads one coordinate by index, and
 * GetValues collects all three into a new array.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
	public class Dtk_Pnt:DtkBaseClass, IDtk_Pnt, IPInvokeWrapper, System.IDisposable
	{
		#region PINVOKE Declarations
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Pnt_INIT ();
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Pnt_DESTROY (System.IntPtr ptr);
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double Dtk_Pnt_GetCoord (System.IntPtr ptr, int index);
		#endregion
		#region Constructors
		public Dtk_Pnt ():base()
		{
			Pointer = Dtk_Pnt_INIT ();
		}

		public Dtk_Pnt (System.IntPtr ptr):base()
		{
			Pointer = ptr;
		}
		#endregion

		// IDtk_Pnt Methods
		public double[] GetValues ()
		{
			// Each of the three reads goes through GetCoord, so CheckClass and the index test run
			// for every coordinate rather than once.
			double[] res = new double[3];
			for (int i = 0; i < 3; ++i) {
				res [i] = GetCoord (i);
			}
			return res;
		}

		public double GetCoord (int index)
		{
			CheckClass ();
			// Only indices 0, 1 and 2 pass. GetCoord(3) hands false to CheckIntParam before any
			// native call.
			CheckIntParam ((0 <= index) && (index < 3));

			return Dtk_Pnt_GetCoord (Pointer, index);
		}
		#region API extensions
		protected override void DisposePointer ()
		{
			Dtk_Pnt_DESTROY (Pointer);
		}
		#endregion
	}
}
