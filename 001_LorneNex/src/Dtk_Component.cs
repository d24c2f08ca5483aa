/*
 * Wraps a native component handle from DtkApiWrapper.dll and exposes its child tree, names,
 * metadata, material, transform and layer settings through IDtk_Component. Each public query first
 * calls CheckClass, then passes Pointer to the matching Cdecl export, and wraps any returned
 * handle in a new managed object such as Dtk_Component, Dtk_Info, Dtk_Transfo or Dtk_Material.
 * Child and metadata access use a count query as the bound for the index check, so GetNumChildren
 * and GetChild work as a pair when walking the tree. Most name queries read their text from a
 * Dtk_String before disposing it, and DisposePointer hands Pointer to the native destroy call.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="Dtk_Component()"]/*'/>
    public class Dtk_Component: DtkBaseClass, IDtk_Component
    {
        /// <summary>
        /// Native null test, which IsNull consults only after the managed pointer test has passed.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_Component_IsNull(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Component_DESTROY(IntPtr component);

        /// <summary>
        /// Child count from the native side; GetChild uses it as the exclusive upper bound for
        /// indices.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Dtk_Component_GetNumChildren(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_GetChild(IntPtr component, Int32 index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_TransformationMatrix(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Component_ComponentType(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Dtk_Component_GetID(IntPtr node);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_GetInfos(IntPtr node);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_Name(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_InstanceName(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_FullPathName(IntPtr component);

        /// <summary>
        /// Unlike Name, InstanceName and FullPathName, this export writes into a string handle
        /// supplied by the caller and reports the outcome as a DtkErrorStatus instead of returning
        /// a new handle.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern DtkErrorStatus Dtk_Component_GetSiblingName(IntPtr component, IntPtr outString);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr Dtk_Component_GetMetaData(IntPtr component, Int32 position);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Dtk_Component_GetNumMetaData(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_GetFileVersion(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern double Dtk_Component_GetConceptionUnitScale(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Component_GetMaterial(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Dtk_Component_GetCurrentLayer(IntPtr component);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Component_SetCurrentLayer(IntPtr component, Int32 inCurrentLayer);

        /// <summary>
        /// The layer getters fill a table whose handle the caller allocates, and the setters read
        /// from one; no handle is returned.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Component_GetVisibleLayers(IntPtr component, IntPtr outVisibleLayers);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Component_SetVisibleLayers(IntPtr component, IntPtr inVisibleLayers);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Component_GetSelectableLayers(IntPtr component, IntPtr outSelectableLayers);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Component_SetSelectableLayers(IntPtr component, IntPtr inSelectableLayers);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Component_ComponentAvailability(IntPtr component);

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="Dtk_Component()"]/*'/>
        public Dtk_Component() { Pointer = IntPtr.Zero; }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="Dtk_Component(IntPtr p)"]/*'/>
        public Dtk_Component(IntPtr component) { Pointer = component; }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="IsNull()"]/*'/>
        public override bool IsNull()
        {
            // The || short-circuits, so a pointer that IsPtrNull rejects is never handed to
            // Dtk_Component_IsNull.
            return IsPtrNull(Pointer) || Dtk_Component_IsNull(Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetNumChildren"]/*'/>
        public int GetNumChildren()
        {
            CheckClass();
            return Dtk_Component_GetNumChildren(Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetChild"]/*'/>
        public IDtk_Component GetChild(int index)
        {
            CheckClass();
            // The upper bound comes from a fresh GetNumChildren call, which runs CheckClass and
            // the native count again; with 3 children, indices 0 to 2 satisfy the condition while
            // -1 and 3 do not.
            CheckIntParam(0 <= index && index < GetNumChildren());

            // Each call wraps the returned child handle in a new Dtk_Component, so two calls with
            // the same index give two distinct managed objects.
            return new Dtk_Component(Dtk_Component_GetChild(Pointer, index));
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetID"]/*'/>
        public UInt32 GetID()
        {
            CheckClass();
            return Dtk_Component_GetID(Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetInfos"]/*'/>
        public IDtk_Info GetInfos()
        {
            CheckClass();
            return new Dtk_Info(Dtk_Component_GetInfos(Pointer));
        }
        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="Name"]/*'/>
        public string Name()
        {
            CheckClass();
            string str = "";
            // The using block disposes the Dtk_String wrapping the returned name handle as it
            // exits, so the text has to be read inside the block.
            using (Dtk_String dtkStr = new Dtk_String(Dtk_Component_Name(Pointer)))
            {
                // GetValue runs here, before disposal, and the result is held in str for return
                // after the block.
                str = dtkStr.GetValue();
            }
            return str;
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="InstanceName"]/*'/>
        public string InstanceName()
        {
            CheckClass();
            string str = "";
            // Same read-then-dispose pattern as Name, applied to the instance name handle.
            using (Dtk_String dtkStr = new Dtk_String(Dtk_Component_InstanceName(Pointer)))
            { 
                str = dtkStr.GetValue();
            }
            return str;
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="FullPathName"]/*'/>
        public string FullPathName()
        {
            CheckClass();
            string str = "";
            // Same pattern again for the full path name; only the native export differs.
            using (Dtk_String dtkStr = new Dtk_String(Dtk_Component_FullPathName(Pointer)))
            { 
                str = dtkStr.GetValue();
            }
            return str;
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetSiblingName"]/*'/>
        public string GetSiblingName()
        {
            CheckClass();
            string name = "";
            // An empty Dtk_String is created first so the native call has a string handle to write
            // the sibling name into.
            using (Dtk_String dtkstr = new Dtk_String())
            {
                // Check throws Dtk_Exception for any status other than dtkNoError, so on failure
                // GetValue is skipped and the exception leaves the using block, which still
                // disposes the string.
                Dtk_Component_GetSiblingName(Pointer, dtkstr.Pointer).Check();
                name = dtkstr.GetValue();
            }
            return name;
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetMetaData"]/*'/>
        public IDtk_MetaData GetMetaData(int position)
        {
            CheckClass();
            // The bound is taken straight from the native count rather than through
            // GetNumMetaData, so CheckClass runs only once here; with 2 entries only positions 0
            // and 1 satisfy the condition.
            CheckIntParam(0 <= position && position < Dtk_Component_GetNumMetaData(Pointer));
            return new Dtk_MetaData(Dtk_Component_GetMetaData(Pointer, position));
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetNumMetaData"]/*'/>
        public int GetNumMetaData()
        {
            CheckClass();
            return Dtk_Component_GetNumMetaData(Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetFileVersion"]/*'/>
        public string GetFileVersion()
        {
            CheckClass();
            // The version handle is wrapped in a Dtk_String and turned into text through the
            // explicit string conversion that Dtk_String defines.
            Dtk_String dtkStr = new Dtk_String(Dtk_Component_GetFileVersion(this.Pointer));
            return (string)dtkStr;
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetConceptionUnitScale"]/*'/>
        public double GetConceptionUnitScale()
        {
            CheckClass();
            return Dtk_Component_GetConceptionUnitScale(this.Pointer);
        }
        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetMaterial"]/*'/>
        public IDtk_Material GetMaterial()
        {
            CheckClass();
            return new Dtk_Material(Dtk_Component_GetMaterial(this.Pointer));
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="TransformationMatrix"]/*'/>
        public IDtk_Transfo TransformationMatrix()
        {
            CheckClass();
            // Each call returns a new Dtk_Transfo around the handle the native export gives back.
            return new Dtk_Transfo(Dtk_Component_TransformationMatrix(Pointer));
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="ComponentType"]/*'/>
        public int ComponentType()
        {
            CheckClass();
            // Component type and availability are returned as raw ints from the native library,
            // with no mapping to an enum on this side.
            return Dtk_Component_ComponentType(Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetCurrentLayer"]/*'/>
        public int GetCurrentLayer()
        {
            CheckClass();
            return Dtk_Component_GetCurrentLayer(Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="SetCurrentLayer"]/*'/>
        public void SetCurrentLayer(int inCurrentLayer)
        {
            CheckClass();
            // The layer number is passed through unchanged; no range check is made here, unlike
            // the index-based getters.
            Dtk_Component_SetCurrentLayer(Pointer, inCurrentLayer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetVisibleLayers"]/*'/>
        public IDtk_Tab<IDtk_Int32> GetVisibleLayers()
        {
            CheckClass();
            // A fresh table is allocated and its handle passed to the native getter, which fills
            // it through that pointer; the same table object is then returned to the caller.
            Dtk_Tab<IDtk_Int32> inVisibleLayers = new Dtk_Tab<IDtk_Int32>();
            Dtk_Component_GetVisibleLayers(Pointer, inVisibleLayers.Pointer);
            return inVisibleLayers;
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="SetVisibleLayers"]/*'/>
        public void SetVisibleLayers(IDtk_Tab<IDtk_Int32> inVisibleLayers)
        {
            CheckClass();
            // Both this component and the supplied table go through CheckClass before either
            // pointer reaches native code.
            inVisibleLayers.CheckClass();
            Dtk_Component_SetVisibleLayers(Pointer, inVisibleLayers.Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="GetSelectableLayers"]/*'/>
        public IDtk_Tab<IDtk_Int32> GetSelectableLayers()
        {
            CheckClass();
            // Mirrors GetVisibleLayers: a new table is created, filled natively through its
            // pointer, and returned.
            Dtk_Tab<IDtk_Int32> inSelectableLayers = new Dtk_Tab<IDtk_Int32>();
            Dtk_Component_GetSelectableLayers(Pointer, inSelectableLayers.Pointer);
            return inSelectableLayers;
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="SetSelectableLayers"]/*'/>
        public void SetSelectableLayers(IDtk_Tab<IDtk_Int32> inSelectableLayers)
        {
            CheckClass();
            // As in SetVisibleLayers, the incoming table is checked before its pointer is passed
            // on.
            inSelectableLayers.CheckClass();
            Dtk_Component_SetSelectableLayers(Pointer, inSelectableLayers.Pointer);
        }

        /// <include file='../doc/Dtk_Component.xml' path='Dtk/Dtk_Component[@name="ComponentAvailability"]/*'/>
        public int ComponentAvailability()
        {
            CheckClass();
            return Dtk_Component_ComponentAvailability(Pointer);
        }
        
        /// <summary>
        /// Releases the native component through Dtk_Component_DESTROY; as an override it runs
        /// whenever the base class calls DisposePointer.
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_Component_DESTROY(this.Pointer);
        }
    }
}
