/*
 * Wraps one native metadata handle from DtkApiWrapper.dll and turns its category, formula, title,
 * type, units, value and kind tests into managed calls. Each public getter calls CheckClass, then
 * passes the stored Pointer to the matching extern. String results come back as native string
 * handles: each is wrapped in a temporary Dtk_String, read with GetValue and disposed before the
 * method returns. The IsX methods return the native bool unchanged. IsNull and DisposePointer
 * override base-class hooks so the wrapper can report and release its handle.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
	public class Dtk_MetaData:DtkBaseClass, IDtk_MetaData, IPInvokeWrapper, System.IDisposable
	{

		#region PINVOKE Declarations
		/// <summary>
		/// All entry points use the Cdecl convention. Apart from INIT, each takes the native
		/// metadata handle as its first argument and returns a bool, an error status or a handle to
		/// another native object.
		/// </summary>
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_INIT ();
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_MetaData_DESTROY (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsNull (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_GetCategory (System.IntPtr metaData);

		/// <summary>
		/// The formula comes back as the returned handle. The second argument is the handle of an
		/// existing string, and the estimated value is read from that string after the call.
		/// </summary>
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_GetFormula (System.IntPtr metaData, System.IntPtr outEstimatedValueString);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_MetaData_GetFormulaVerbose (System.IntPtr metaData, System.IntPtr outFormula, System.IntPtr outEstimatedValue, System.IntPtr outTitle, System.IntPtr outResultType);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_GetTitle (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_GetType (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_GetUnits (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_GetValue (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_MetaData_MetaDataType (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsBoolean (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsDate (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsFormula (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsInteger (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsReal (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsReference (System.IntPtr metaData);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_MetaData_IsString (System.IntPtr metaData);
		#endregion

		#region Constructors
		/// <summary>
		/// Allocates a fresh native metadata object through INIT. The IntPtr overload instead
		/// adopts a handle produced elsewhere, such as by Dtk_Node.GetMetaData, and does not call
		/// INIT.
		/// </summary>
		public Dtk_MetaData ():base()
		{
			Pointer = Dtk_MetaData_INIT ();
		}

		public Dtk_MetaData (System.IntPtr ptr):base()
		{
			Pointer = ptr;
		}
		#endregion
		// IDtk_MetaData Methods

		public string GetCategory ()
		{
			// Only this string getter asks the wrapper whether the native string is null before
			// reading it, so a null category yields the empty string set below. The using block
			// disposes the temporary wrapper on every path out.
			CheckClass ();

			string res = "";
			using (Dtk_String tmp = new Dtk_String (Dtk_MetaData_GetCategory (Pointer))) {
				if (!tmp.IsNull ()) {
					res = tmp.GetValue ();
				}
			}
			return res;
		}

		/// <summary>
		/// A blank Dtk_String is allocated first because its Pointer must exist before it can be
		/// passed as the output slot. Both wrappers are read before either is disposed, since the
		/// text lives in the native objects they hold.
		/// </summary>
		public string GetFormula (out string outEstimatedValue)
		{
			CheckClass ();

			// Create Dtk_String for the output parameter
			Dtk_String estimatedValueTmp = new Dtk_String ();

			// Create dtk_String from result
			Dtk_String res = new Dtk_String (Dtk_MetaData_GetFormula (Pointer, estimatedValueTmp.Pointer));

			//Create result string
			string res_str = res.GetValue ();

			//Create output parameters
			outEstimatedValue = estimatedValueTmp.GetValue ();

			// Disposal comes only after both GetValue calls have copied the text into managed
			// strings.
			res.Dispose ();
			estimatedValueTmp.Dispose ();

			return res_str;
		}

		/// <summary>
		/// Every output slot is a blank Dtk_String allocated before the native call so that its
		/// Pointer can be passed in. The nested using blocks dispose all four temporaries in
		/// reverse order on exit, including when an exception leaves the block.
		/// </summary>
		public void GetFormula (out string outFormula, out string outEstimatedValue, out string outTitle, out string outResultType)
		{
			CheckClass ();
			// Build output variables
			using (Dtk_String outFormulaTmp = new Dtk_String ()) {
				using (Dtk_String outEstimatedValueTmp = new Dtk_String ()) {
					using (Dtk_String outTitleTmp = new Dtk_String ()) {
						// Inside this block, the status returned by Dtk_MetaData_GetFormulaVerbose
						// goes to Dtk_ErrorStatus.Check before any out string is read. If that
						// check throws, the four using blocks still dispose their temporaries.
						using (Dtk_String outResultTypeTmp = new Dtk_String ()) {
							// Get the formula
							Dtk_ErrorStatus.Check (Dtk_MetaData_GetFormulaVerbose (Pointer, outFormulaTmp.Pointer, outEstimatedValueTmp.Pointer, outTitleTmp.Pointer, outResultTypeTmp.Pointer));

							// Convert the result to output variables
							outFormula = outFormulaTmp.GetValue ();
							outEstimatedValue = outEstimatedValueTmp.GetValue ();
							outTitle = outTitleTmp.GetValue ();
							outResultType = outResultTypeTmp.GetValue ();
						}
					}
				}
			}
		}

		/// <summary>
		/// The title, type, units and value getters share one pattern: wrap the returned handle,
		/// copy its text, dispose the wrapper. Unlike GetCategory, they read the value without an
		/// IsNull test first.
		/// </summary>
		public string GetTitle ()
		{
			CheckClass ();
			Dtk_String tmp = new Dtk_String (Dtk_MetaData_GetTitle (Pointer));
			string res = tmp.GetValue (); // Extract string value
			tmp.Dispose ();
			return res;
		}

		/// <summary>
		/// Calls the native Dtk_MetaData_GetType entry. A parameterless GetType here would hide
		/// object.GetType.
		/// </summary>
		public string GetDtkType ()
		{
			CheckClass ();
			Dtk_String tmp = new Dtk_String (Dtk_MetaData_GetType (Pointer));
			string res = tmp.GetValue ();
			tmp.Dispose ();
			return res;
		}

		public string GetUnits ()
		{
			CheckClass ();
			Dtk_String tmp = new Dtk_String (Dtk_MetaData_GetUnits (Pointer));
			string res = tmp.GetValue ();
			tmp.Dispose ();
			return res;
		}

		public string GetValue ()
		{
			CheckClass ();
			Dtk_String tmp = new Dtk_String (Dtk_MetaData_GetValue (Pointer));
			string res = tmp.GetValue ();
			tmp.Dispose ();
			return res;
		}

		/// <summary>
		/// Each of the seven IsX checks forwards the native bool unchanged, and nothing on the
		/// managed side makes them mutually exclusive.
		/// </summary>
		public bool IsBoolean ()
		{
			CheckClass ();
			return Dtk_MetaData_IsBoolean (Pointer);
		}

		public bool IsDate ()
		{
			CheckClass ();
			return Dtk_MetaData_IsDate (Pointer);
		}

		public bool IsFormula ()
		{
			CheckClass ();
			return Dtk_MetaData_IsFormula (Pointer);
		}

		public bool IsInteger ()
		{
			CheckClass ();
			return Dtk_MetaData_IsInteger (Pointer);
		}

		public bool IsReal ()
		{
			CheckClass ();
			return Dtk_MetaData_IsReal (Pointer);
		}

		public bool IsReference ()
		{
			CheckClass ();
			return Dtk_MetaData_IsReference (Pointer);
		}

		public bool IsString ()
		{
			CheckClass ();
			return Dtk_MetaData_IsString (Pointer);
		}

		#region API extensions
		/// <summary>
		/// The || short-circuits, so the native IsNull is called only when IsPtrNull returns false
		/// for the handle.
		/// </summary>
		public override bool IsNull ()
		{
			return IsPtrNull (Pointer) || Dtk_MetaData_IsNull (Pointer);
		}
		/// <summary>
		/// Passes the handle to the native destroy function. It makes no distinction between
		/// handles created by INIT and handles adopted through the IntPtr constructor.
		/// </summary>
		protected override void DisposePointer ()
		{
			Dtk_MetaData_DESTROY (Pointer);
		}
		#endregion

	}
}
