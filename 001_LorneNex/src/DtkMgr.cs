/*
 * Wraps native objects from DtkApiWrapper.dll in managed classes, each keeping its native handle
 * in the inherited Pointer property and calling cdecl P/Invoke entry points with it. Dtk_API is
 * the entry point: StartApi obtains the session handle, and the instance methods pass that handle
 * along with document, component, node or graphic handles. Most methods call CheckClass on every
 * wrapper they use before going native, and pass any returned DtkErrorStatus to
 * Dtk_ErrorStatus.Check. Objects are either created empty through an INIT call or wrap a pointer
 * handed back by native code, and DisposePointer decides whether disposal frees that pointer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace LorneNex
{
	/// <summary>
	/// Unlike the other wrappers here, disposal is governed by ShouldDestroy, so a pointer owned
	/// elsewhere can be wrapped without being freed twice.
	/// </summary>
	public class Dtk_2dEntity : DtkBaseClass, IDtk_2dEntity
	{
		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_2dEntity_INIT();

		/// <summary>
		/// Both constructors set this to true, so code that wraps a pointer it does not own has to
		/// set it to false before the wrapper is disposed.
		/// </summary>
		public bool ShouldDestroy { get; set; }

		public Dtk_2dEntity()
		{
			ShouldDestroy = true;
			Pointer = Dtk_2dEntity_INIT();
		}

		/// <summary>
		/// Takes the pointer as given with no validation, and ShouldDestroy is still true, so
		/// disposing this wrapper destroys the native object it points to.
		/// </summary>
		public Dtk_2dEntity(IntPtr ptr)
		{
			ShouldDestroy = true;
			Pointer = ptr;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_2dEntity_IsNull(IntPtr fdt);

		/// <summary>
		/// The short-circuit means the native null test runs only when IsPtrNull reports false, so
		/// it never receives a pointer that IsPtrNull already rejected.
		/// </summary>
		public override bool IsNull()
		{
			return IsPtrNull(Pointer) || Dtk_2dEntity_IsNull(Pointer);
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_2dEntity_DESTROY(IntPtr fdt);

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_2dEntity_get_type_detk(IntPtr fdt);

		/// <summary>
		/// Returns the native type code unchanged; no mapping to a managed enum is done here.
		/// </summary>
		public int GetDtkType()
		{
			CheckClass();
			return Dtk_2dEntity_get_type_detk(Pointer);
		}

		/// <summary>
		/// When ShouldDestroy is false the native object is left alone and only the managed wrapper
		/// goes away.
		/// </summary>
		protected override void DisposePointer()
		{
			if(ShouldDestroy)
				Dtk_2dEntity_DESTROY(Pointer);
		}
	}

	/// <summary>
	/// DisposePointer does nothing here, so disposing this object does not end the native session;
	/// only StopApi does.
	/// </summary>
	public class Dtk_API : DtkBaseClass, IDtk_API
	{
		[DllImport("DtkApiWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_Api_StartAPI(string serialCode, string tmpFolder, string serialTestCode, out DtkErrorStatus error);

		/// <summary>
		/// Built with the parameterless constructor, which makes no INIT call, so Pointer comes
		/// only from the native start call. The status is checked after the pointer is stored, and
		/// the object is returned only if Check returns.
		/// </summary>
		public static IDtk_API StartApi(string serialCode, string tmpFolder, string serialTestCode)
		{
			Dtk_API api = new Dtk_API();
			api.Pointer = Dtk_Api_StartAPI(serialCode, tmpFolder, serialTestCode, out DtkErrorStatus error);
			Dtk_ErrorStatus.Check(error);
			return api;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Api_StopAPI(IntPtr api);

		/// <summary>
		/// Static and taking the interface, so any IDtk_API can be stopped. Pointer is not cleared
		/// afterwards, so the object still holds the old handle.
		/// </summary>
		public static void StopApi(IDtk_API api)
		{
			api.CheckClass();
			Dtk_Api_StopAPI(api.Pointer);
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_Api_IsNull(IntPtr Api);

		[DllImport("DtkApiWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_SetSchemaDir(IntPtr Api, string schemaDir);

		/// <summary>
		/// The directory must already exist: Directory.Exists returns false for null, empty or
		/// missing paths, and that result goes to Check before any native call.
		/// </summary>
		public void SetSchemaDir(string schemaDir)
		{
			CheckClass();
			Check(Directory.Exists(schemaDir));
			Dtk_ErrorStatus.Check(Dtk_Api_SetSchemaDir(Pointer, schemaDir));
		}

		[DllImport("DtkApiWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_SetLogFile(IntPtr Api, string logFilePath);

		/// <summary>
		/// Uses File.Exists rather than a directory test, so the log file must already exist; a
		/// path to a file not yet created fails the check before reaching native code.
		/// </summary>
		public void SetLogFile(string logFilePath)
		{
			CheckClass();
			Check(File.Exists(logFilePath));
			Dtk_ErrorStatus.Check(Dtk_Api_SetLogFile(Pointer, logFilePath));
		}

		[DllImport("DtkApiWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_LoadConfigFile(IntPtr Api, string configFilePath);

		/// <summary>
		/// Same pattern as SetLogFile: the config file must exist before the native loader is
		/// called.
		/// </summary>
		public void LoadConfigFile(string configFilePath)
		{
			CheckClass();
			Check(File.Exists(configFilePath));
			Dtk_ErrorStatus.Check(Dtk_Api_LoadConfigFile(Pointer, configFilePath));
		}

		[DllImport("DtkApiWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_OpenDocument(IntPtr api, string filename, IntPtr doc);

		/// <summary>
		/// A new Dtk_MainDoc is created first and its pointer is passed in, so the native call
		/// fills that object in place rather than returning a handle. The returned document is the
		/// object EndDocument later takes.
		/// </summary>
		public IDtk_MainDoc OpenDocument(string filename)
		{
			CheckClass();
			Check(File.Exists(filename));
			Dtk_MainDoc doc = new Dtk_MainDoc();
			Dtk_ErrorStatus.Check(Dtk_Api_OpenDocument(Pointer, filename, doc.Pointer));
			return doc;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_EndDocument(IntPtr api, IntPtr doc);

		/// <summary>
		/// Both the session and the document are checked, so a disposed or never-opened document is
		/// caught before the native call.
		/// </summary>
		public void EndDocument(IDtk_MainDoc doc)
		{
			CheckClass();
			doc.CheckClass();
			Dtk_ErrorStatus.Check(Dtk_Api_EndDocument(Pointer, doc.Pointer));
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_ReadComponent(IntPtr api, IntPtr component, IntPtr node);

		/// <summary>
		/// Uses the same fill-in-place pattern as OpenDocument: a fresh Dtk_Node is created and its
		/// pointer is passed so the native reader writes the component tree into it.
		/// </summary>
		public IDtk_Node ReadComponent(IDtk_Component component)
		{
			CheckClass();
			component.CheckClass();
			Dtk_Node node = new Dtk_Node();
			Dtk_ErrorStatus.Check(Dtk_Api_ReadComponent(Pointer, component.Pointer, node.Pointer));
			return node;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_ReadComponentGraphic(IntPtr api, IntPtr component, IntPtr node);

		/// <summary>
		/// Same pattern with a new Dtk_GraphicalData as the target. The native parameter is named
		/// node, but it receives the graphic's pointer.
		/// </summary>
		public IDtk_GraphicalData ReadComponentGraphic(IDtk_Component component)
		{
			CheckClass();
			component.CheckClass();
			Dtk_GraphicalData graphic = new Dtk_GraphicalData();
			Dtk_ErrorStatus.Check(Dtk_Api_ReadComponentGraphic(Pointer, component.Pointer, graphic.Pointer));
			return graphic;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Api_EndComponent(IntPtr api, IntPtr component);

		/// <summary>
		/// Takes the same component object that ReadComponent or ReadComponentGraphic were given.
		/// </summary>
		public void EndComponent(IDtk_Component component)
		{
			CheckClass();
			component.CheckClass();
			Dtk_ErrorStatus.Check(Dtk_Api_EndComponent(Pointer, component.Pointer));
		}

		/// <summary>
		/// The ActivateReader entry points are public externs called straight into native code;
		/// they take no handle, make no CheckClass call and return no status.
		/// </summary>
		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_3DExperience();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_ACIS();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_CADDS();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_CatiaV4();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_CatiaV5();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_CatiaV6();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_CreoView();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_Dental();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_Dwg();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_CGR();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_IFC();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_IGES();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_Inventor();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_JT();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_OBJ();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_Parasolid();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_PlmXml();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_Creo_ProE();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_Revit();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_Rhino();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_SolidEdge();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_SolidWorks();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_STEP();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_STL();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_NX();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_VDA();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_FBX();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_glTF();

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ActivateReader_SMG();

		protected override void DisposePointer()
		{
			// do nothing
		}
	}

	/// <summary>
	/// DisposePointer always destroys the native object, even when the pointer came in through the
	/// wrapping constructor, because this class has no ShouldDestroy flag.
	/// </summary>
	public class Dtk_AxisSystem : DtkBaseClass, IDtk_AxisSystem
	{
		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_AxisSystem_INIT();

		public Dtk_AxisSystem()
		{
			Pointer = Dtk_AxisSystem_INIT();
		}

		/// <summary>
		/// The parameter is named body but holds an axis system pointer; it is stored without any
		/// check.
		/// </summary>
		public Dtk_AxisSystem(IntPtr body)
		{
			Pointer = body;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_AxisSystem_DESTROY(IntPtr axisSystem);

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_AxisSystem_IsNull(IntPtr axisSystem);

		public override bool IsNull()
		{
			return IsPtrNull(Pointer) || Dtk_AxisSystem_IsNull(Pointer);
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_AxisSystem_GetMatrix(IntPtr axisSystem);

		/// <summary>
		/// Each call creates a new Dtk_Transfo around whatever pointer the native getter returns;
		/// nothing is cached on this object.
		/// </summary>
		public IDtk_Transfo GetMatrix()
		{
			CheckClass();
			return new Dtk_Transfo(Dtk_AxisSystem_GetMatrix(Pointer));
		}

		protected override void DisposePointer()
		{
			Dtk_AxisSystem_DESTROY(Pointer);
		}
	}

	/// <summary>
	/// Wraps a native body that holds lumps, open shells and wire curves. Disposal always destroys
	/// the pointer, including one that was passed in.
	/// </summary>
	public class Dtk_Body : DtkBaseClass, IDtk_Body
	{
		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_Body_INIT();

		public Dtk_Body()
		{
			Pointer = Dtk_Body_INIT();
		}

		public Dtk_Body(IntPtr body)
		{
			Pointer = body;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Body_DESTROY(IntPtr body);

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_Body_IsNull(IntPtr body);

		public override bool IsNull()
		{
			return IsPtrNull(Pointer) || Dtk_Body_IsNull(Pointer);
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Body_GetNumLumps(IntPtr body);

		public int GetNumLumps()
		{
			CheckClass();
			return Dtk_Body_GetNumLumps(Pointer);
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_Body_GetLump(IntPtr body, int index);

		/// <summary>
		/// The count is fetched again on every call through GetNumLumps, which is another native
		/// call. With 3 lumps, indexes 0, 1 and 2 pass, while 3 or -1 fail CheckIntParam before the
		/// native getter runs.
		/// </summary>
		public IDtk_Lump GetLump(int index)
		{
			CheckClass();
			CheckIntParam(0 <= index && index < GetNumLumps());
			return new Dtk_Lump(Dtk_Body_GetLump(Pointer, index));
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Body_GetNumOpenShells(IntPtr body);

		public int GetNumOpenShells()
		{
			CheckClass();
			return Dtk_Body_GetNumOpenShells(Pointer);
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Body_GetOpenShell(IntPtr body, int index, IntPtr shell);

		/// <summary>
		/// The caller's shell is not replaced; the native call writes into the object the caller
		/// already holds, which is why it is passed by ref. The shell gets no CheckClass call, so a
		/// null shell fails with NullReferenceException when its Pointer is read.
		/// </summary>
		public void GetOpenShell(int index, ref IDtk_Shell shell)
		{
			CheckClass();
			CheckIntParam(0 <= index && index < GetNumOpenShells());
			Dtk_ErrorStatus.Check(Dtk_Body_GetOpenShell(Pointer, index, shell.Pointer));
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Body_Transform(IntPtr body, IntPtr transfo);

		/// <summary>
		/// The native call changes the body itself; the transform is only read.
		/// </summary>
		public void Transform(IDtk_Transfo transfo)
		{
			CheckClass();
			transfo.CheckClass();
			Dtk_ErrorStatus.Check(Dtk_Body_Transform(Pointer, transfo.Pointer));
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_Body_GetInfos(IntPtr body);

		public IDtk_Info GetInfos()
		{
			CheckClass();
			return new Dtk_Info(Dtk_Body_GetInfos(Pointer));
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Body_Normalize(IntPtr body, bool updateEdgeGeometry);

		/// <summary>
		/// The native flag defaults to true, so edge geometry is updated unless the caller passes
		/// false.
		/// </summary>
		public void Normalize(bool updateEdgeGeometry = true)
		{
			CheckClass();
			Dtk_ErrorStatus.Check(Dtk_Body_Normalize(Pointer, updateEdgeGeometry));
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_Body_HasWire(IntPtr body);

		public bool HasWire()
		{
			CheckClass();
			return Dtk_Body_HasWire(Pointer);
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Dtk_Body_GetWireCurves(IntPtr body, IntPtr curves);

		/// <summary>
		/// The native call fills the caller's table and returns the count as an int, not a status,
		/// so nothing goes through Dtk_ErrorStatus.Check.
		/// </summary>
		public int GetWireCurves(IDtk_Tab<IDtk_Curve> curves)
		{
			CheckClass();
			curves.CheckClass();
			return Dtk_Body_GetWireCurves(Pointer, curves.Pointer);
		}

		/// <summary>
		/// Uses a temporary table that the using block disposes once its elements have been copied
		/// into a plain array. It does not consult HasWire first, so a body without wires gives n =
		/// 0 and an empty array. A negative count would make the array allocation throw
		/// OverflowException.
		/// </summary>
		public IDtk_Curve[] GetAllCurves()
		{
			CheckClass();
			IDtk_Curve[] curves;
			using(Dtk_Tab<IDtk_Curve> curvesTab = new Dtk_Tab<IDtk_Curve>())
			{
				int n = Dtk_Body_GetWireCurves(Pointer, curvesTab.Pointer);
				curves = new IDtk_Curve[n];
				for (int i = 0; i < n; i++)
					curves[i] = curvesTab.GetElement(i);
			}
			return curves;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern DtkErrorStatus Dtk_Body_GetBodyStatus(IntPtr body);

		/// <summary>
		/// The status is returned as a value rather than passed to Dtk_ErrorStatus.Check, so a
		/// failure status reaches the caller without being raised here.
		/// </summary>
		public DtkErrorStatus GetBodyStatus()
		{
			CheckClass();
			return Dtk_Body_GetBodyStatus(Pointer);
		}

		protected override void DisposePointer()
		{
			Dtk_Body_DESTROY(Pointer);
		}
	}

	/// <summary>
	/// Holds a native boolean object; IsTrue reads its value each time through the native call
	/// instead of caching it.
	/// </summary>
	public class Dtk_Bool : DtkBaseClass, IDtk_Bool
	{
		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Dtk_Bool_INIT();

		public Dtk_Bool()
		{
			Pointer = Dtk_Bool_INIT();
		}

		public Dtk_Bool(IntPtr intPtr)
		{
			Pointer = intPtr;
		}

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Dtk_Bool_DESTROY(IntPtr _bool);

		[DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool Dtk_Bool_IsTrue(IntPtr _bool);

		public bool IsTrue()
		{
			CheckClass();
			return Dtk_Bool_IsTrue(Pointer);
		}

		protected override void DisposePointer()
		{
			Dtk_Bool_DESTROY(Pointer);
		}
	}
}
