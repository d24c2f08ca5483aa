/*
 * Wraps a native info block that describes an entity: its name, color, layer, material, render
 * data, blank status, configuration and persistent names, curve thickness and a keyed attribute
 * store. Getters for native objects return new wrappers around the returned pointer, and string
 * getters copy a native string wrapper into a managed string and then dispose it. The attribute
 * and property methods take caller-built wrapper objects, check every one of them, pass their raw
 * pointers to native code, and send the returned status to Dtk_ErrorStatus.Check instead of
 * returning it.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Info : DtkBaseClass, IDtk_Info
    {
        /// <summary>
        /// Values of GetBlankedStatus that hide an entity (the callers also test them as the
        /// literals 1 and 2).
        /// </summary>
        public enum EBlanked
        {
            FULLY_BLANKED = 1,
            FULLY_BLANKED_PROTECTED = 2
        }

        #region DLL
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Info_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Info_DESTROY(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Info_IsNull(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Info_GetName(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Info_GetColor(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Info_GetLayer(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Info_GetRenderInfos(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_Info_FindAttribute(IntPtr info, IntPtr name, IntPtr val);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_Info_ListAllAttributes(IntPtr info, IntPtr tabKeys);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_Info_AddAttribute(IntPtr info, IntPtr name, IntPtr val);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_Info_RemoveAttribute(IntPtr info, IntPtr name);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Info_GetMaterial(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Info_GetMatId(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_Info_GetProperties(IntPtr info, IntPtr properties);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Info_GetBlankedStatus(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Info_GetConfigurationName(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Info_GetPersistentName(IntPtr info);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_Info_GetCurveThicknessInMM(IntPtr info);
        #endregion DLL

        #region ctor
        private readonly object _initLocker = new object();

        public Dtk_Info()
        {
            lock (_initLocker)
            {
                this.Pointer = Dtk_Info_INIT();
            }
        }

        public Dtk_Info(IntPtr info)
        {
            this.Pointer = info;
        }
        #endregion ctor

        /// <summary>
        /// val is passed by ref but never reassigned here; only its existing native pointer goes to
        /// the call. The caller must therefore supply an already constructed value object, and a
        /// null name or val throws NullReferenceException at its CheckClass call.
        /// </summary>
        public void FindAttribute(IDtk_String name, ref IDtk_Val val)
        {
            this.CheckClass();
            name.CheckClass();
            val.CheckClass();
            Dtk_ErrorStatus.Check(Dtk_Info_FindAttribute(this.Pointer, name.Pointer, val.Pointer));
        }

        /// <summary>
        /// As in FindAttribute, tabKeys is not replaced. The native call receives the pointer of
        /// the table the caller already built.
        /// </summary>
        public void ListAllAttributes(ref IDtk_Tab<IDtk_String> tabKeys)
        {
            this.CheckClass();
            tabKeys.CheckClass();
            Dtk_ErrorStatus.Check(Dtk_Info_ListAllAttributes(this.Pointer, tabKeys.Pointer));
        }

        /// <summary>
        /// Both name and val are checked before the native call, so an invalid argument stops the
        /// call before anything is added.
        /// </summary>
        public void AddAttribute(IDtk_String name, IDtk_Val val)
        {
            this.CheckClass();
            name.CheckClass();
            val.CheckClass();
            Dtk_ErrorStatus.Check(Dtk_Info_AddAttribute(this.Pointer, name.Pointer, val.Pointer));
        }

        public void RemoveAttribute(IDtk_String name)
        {
            this.CheckClass();
            name.CheckClass();
            Dtk_ErrorStatus.Check(Dtk_Info_RemoveAttribute(this.Pointer, name.Pointer));
        }

        public override bool IsNull()
        {
            // The managed null test guards the native call: the native IsNull is reached only with
            // a non-null handle.
            return IsPtrNull(this.Pointer) || Dtk_Info_IsNull(this.Pointer);
        }

        public string GetName()
        {
            CheckClass();
            // The native string handle is wrapped and read, then the temporary wrapper is disposed
            // explicitly before the managed copy is returned.
            var ptr = Dtk_Info_GetName(this.Pointer);
            var str = new Dtk_String(ptr);
            string s = str.GetValue();
            str.Dispose();
            return s;
        }

        public IDtk_RGB GetColor()
        {
            CheckClass();
            // Every call produces a new Dtk_RGB wrapper; the same applies to GetRenderInfos and
            // GetMaterial below.
            return new Dtk_RGB(Dtk_Info_GetColor(this.Pointer));
        }

        public int GetLayer()
        {
            CheckClass();
            return Dtk_Info_GetLayer(this.Pointer);
        }

        public IDtk_RenderInfos GetRenderInfos()
        {
            CheckClass();
            return new Dtk_RenderInfos(Dtk_Info_GetRenderInfos(this.Pointer));
        }

        public IDtk_Material GetMaterial()
        {
            CheckClass();
            return new Dtk_Material(Dtk_Info_GetMaterial(this.Pointer));
        }

        public int GetMatId()
        {
            CheckClass();
            return Dtk_Info_GetMatId(this.Pointer);
        }

        /// <summary>
        /// propertiesList keeps the same reference. Only the native table it wraps is passed in,
        /// and the status result goes through Dtk_ErrorStatus.Check.
        /// </summary>
        public void GetProperties(ref IDtk_Tab<IDtk_Properties> propertiesList)
        {
            CheckClass();
            propertiesList.CheckClass();
            Dtk_ErrorStatus.Check(Dtk_Info_GetProperties(this.Pointer, propertiesList.Pointer));
        }

        public int GetBlankedStatus()
        {
            CheckClass();
            // Returned as a raw int, so the caller has to cast it to EBlanked to compare it by
            // name.
            return Dtk_Info_GetBlankedStatus(this.Pointer);
        }

        public string GetConfigurationName()
        {
            CheckClass();
            // The empty string is only a starting value. It is replaced by whatever GetValue
            // returns inside the using block.
            string cfgName = "";
            using (var str = new Dtk_String(Dtk_Info_GetConfigurationName(this.Pointer)))
            {
                cfgName = str.GetValue();
            }
            return cfgName;
        }

        public string GetPersistentName()
        {
            CheckClass();
            string persistentName = "";
            using (var str = new Dtk_String(Dtk_Info_GetPersistentName(this.Pointer)))
            {
                persistentName = str.GetValue();
            }
            return persistentName;
        }

        public double GetCurveThicknessInMM()
        {
            CheckClass();
            // Returned directly as the double the native call gives back.
            return Dtk_Info_GetCurveThicknessInMM(this.Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_Info_DESTROY(this.Pointer);
        }
    }
}
