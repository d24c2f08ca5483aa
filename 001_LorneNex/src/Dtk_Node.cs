/*
 * Wraps a native node handle and lets callers walk a node tree: GetNumChildren and GetChild step
 * down to child nodes. The GetDtk_* methods, GetInfos, GetMetaData and GetMaterial wrap native
 * sub-objects in their managed classes. Each getter calls CheckClass, passes Pointer to an extern
 * and wraps any returned handle in a new managed object, so two calls give two distinct wrappers.
 * Indexed getters test the index against a freshly read native count before the call. Only
 * GetDtk_Body takes the instance lock.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
	public class Dtk_Node : DtkBaseClass, IDtk_Node, IPInvokeWrapper, System.IDisposable
	{
		#region PINVOKE Declarations
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_INIT ();
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_Node_IsNull (System.IntPtr node);
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Node_DESTROY (System.IntPtr node);
		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_Get_DtkBodyPtr (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_Get_DtkMeshPtr (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_Get_DtkAxisSystemPtr (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_Get_DtkLayerInfosSetPtr (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_Get_DtkDrawingPtr (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_Get_DtkFdtPtr (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Node_GetNumChildren (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_GetChild (System.IntPtr node, int index);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint Dtk_Node_GetID (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_GetInfos (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_Name (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Node_GetNodeType (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_GetMetaData (System.IntPtr node, int position);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Node_GetNumMetaData (System.IntPtr node);

		[DllImport ("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr Dtk_Node_GetMaterial (System.IntPtr node);
		#endregion
		
		/// <summary>
		/// Per-instance lock object. Only GetDtk_Body enters it, so it serializes concurrent
		/// GetDtk_Body calls on the same node and no other method.
		/// </summary>
		private readonly object _locker = new object();

		#region Constructors
		/// <summary>
		/// Allocates a new native node through INIT. The IntPtr overload adopts an existing handle,
		/// which is how GetChild builds its child wrappers.
		/// </summary>
		public Dtk_Node ():base()
		{
			Pointer = Dtk_Node_INIT ();
		}

		public Dtk_Node (System.IntPtr node):base()
		{
			Pointer = node;
		}
		#endregion
		// IDtk_Node Methods
		public override bool IsNull ()
		{
			// The || short-circuits, so Dtk_Node_IsNull runs only when IsPtrNull returns false.
			return IsPtrNull (Pointer) || Dtk_Node_IsNull (Pointer);
		}

		public IDtk_Body GetDtk_Body ()
		{
			CheckClass ();
			lock (_locker)
			{
				return new Dtk_Body (Dtk_Node_Get_DtkBodyPtr (Pointer));
			}			
		}

		public IDtk_Mesh GetDtk_Mesh ()
		{
			CheckClass ();
			return new Dtk_Mesh (Dtk_Node_Get_DtkMeshPtr (Pointer));
		}

		public IDtk_AxisSystem GetDtk_AxisSystem ()
		{
			CheckClass ();
			return new Dtk_AxisSystem (Dtk_Node_Get_DtkAxisSystemPtr (Pointer));
		}

		public IDtk_LayerInfosSet GetDtk_LayerInfosSet ()
		{
			CheckClass ();
			return new Dtk_LayerInfosSet (Dtk_Node_Get_DtkLayerInfosSetPtr (Pointer));
		}

		public IDtk_Drawing GetDtk_Drawing ()
		{
			CheckClass ();
			return new Dtk_Drawing (Dtk_Node_Get_DtkDrawingPtr (Pointer));
		}

		public IDtk_Fdt GetDtk_Fdt ()
		{
			CheckClass ();
			return new Dtk_Fdt (Dtk_Node_Get_DtkFdtPtr (Pointer));
		}

		public int GetNumChildren ()
		{
			CheckClass ();
			return Dtk_Node_GetNumChildren (Pointer);
		}

		/// <summary>
		/// The bound is read again from native code on every call through GetNumChildren, which
		/// runs CheckClass a second time. With 3 children, indices 0, 1 and 2 pass the test, while
		/// 3 or -1 hand false to CheckIntParam.
		/// </summary>
		public IDtk_Node GetChild (int index)
		{
			CheckClass ();
			// Check index
			CheckIntParam ((0 <= index) && (index < GetNumChildren ()));

			return new Dtk_Node (Dtk_Node_GetChild (Pointer, index));
		}

		public uint GetID ()
		{
			CheckClass ();
			return Dtk_Node_GetID (Pointer);
		}

		public IDtk_Info GetInfos ()
		{
			CheckClass ();
			return new Dtk_Info (Dtk_Node_GetInfos (Pointer));
		}

		public string Name ()
		{
			CheckClass ();

			string res;
			// The native name handle is wrapped, copied to a managed string and released by the
			// using block before the string is returned. No IsNull test comes before GetValue.
			using (Dtk_String str = new Dtk_String (Dtk_Node_Name (Pointer))) {
				res = str.GetValue ();
			}
			return res;
		}

		/// <summary>
		/// Tests position against Dtk_Node_GetNumMetaData called directly rather than through
		/// GetNumMetaData, so CheckClass runs only once. A node with 2 entries accepts positions 0
		/// and 1. The result adopts the native handle through the Dtk_MetaData IntPtr constructor.
		/// </summary>
		public IDtk_MetaData GetMetaData (int position)
		{
			CheckClass ();
			// Check index
			CheckIntParam ((0 <= position) && (position < Dtk_Node_GetNumMetaData (Pointer)));
			return new Dtk_MetaData (Dtk_Node_GetMetaData (Pointer, position));
		}

		public int GetNumMetaData ()
		{
			CheckClass ();
			return Dtk_Node_GetNumMetaData (Pointer);
		}

		public IDtk_Material GetMaterial ()
		{
			CheckClass ();
			return new Dtk_Material (Dtk_Node_GetMaterial (Pointer));
		}

		/// <summary>
		/// Returns the native node type as a raw int; no mapping to named values happens here.
		/// </summary>
		public int GetNodeType ()
		{
			CheckClass ();
			return Dtk_Node_GetNodeType (Pointer);
		}

		#region API extensions

		/// <summary>
		/// Passes the node handle to the native destroy function, whichever constructor supplied
		/// it.
		/// </summary>
		protected override void DisposePointer ()
		{
			Dtk_Node_DESTROY (Pointer);
		}
		#endregion extensions
	}
}
