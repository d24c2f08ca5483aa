/*
 * Wraps a native layer filter, exposing its name, its description and whether a given layer
 * position is selected. For the two strings, the wrapper allocates an empty Dtk_String and passes
 * its pointer to a native function that returns void. It then copies the string into managed
 * memory and disposes the temporary inside a using block. Instances are handed out by
 * Dtk_LayerInfosSet.GetLayerFilterByPos.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_LayerFilterInfos : DtkBaseClass, IDtk_LayerFilterInfos
    {
        #region DLL
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_LayerFilterInfos_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_LayerFilterInfos_DESTROY(IntPtr filterInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_LayerFilterInfos_IsNull(IntPtr filterInfos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_LayerFilterInfos_GetDescription(IntPtr filterInfos, IntPtr outLayerFilterDescription);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_LayerFilterInfos_GetName(IntPtr filterInfos, IntPtr outLayerFilterName);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_LayerFilterInfos_IsLayerSelected(IntPtr filterInfos, int layerPos);
        #endregion DLL

        #region ctor
        public Dtk_LayerFilterInfos()
        {
            this.Pointer = Dtk_LayerFilterInfos_INIT();
        }

        public Dtk_LayerFilterInfos(IntPtr filterInfoPointer)
        {
            this.Pointer = filterInfoPointer;
        }
        #endregion ctor

        public string GetDescription()
        {
            CheckClass();
            string layerFilterDescription = "";
            // Unlike getters that wrap a returned pointer, this one allocates the target string
            // itself and lets the native call fill it.
            using (var tmp = new Dtk_String())
            {
                // The native function returns no status, so there is nothing to check before the
                // value is read.
                Dtk_LayerFilterInfos_GetDescription(this.Pointer, tmp.Pointer);
                layerFilterDescription = tmp.GetValue();
            }
            return layerFilterDescription;
        }

        public string GetName()
        {
            CheckClass();
            string layerFilterName = "";
            using (var tmp = new Dtk_String())
            {
                // Same caller-allocated pattern as GetDescription: the native call fills tmp, and
                // the using block releases it after the copy.
                Dtk_LayerFilterInfos_GetName(this.Pointer, tmp.Pointer);
                layerFilterName = tmp.GetValue();
            }

            return layerFilterName;
        }

        public bool IsLayerSelected(int layerPos)
        {
            CheckClass();
            // layerPos goes to native code as given, with no range check on this side.
            return Dtk_LayerFilterInfos_IsLayerSelected(this.Pointer, layerPos);
        }

        protected override void DisposePointer()
        {
            Dtk_LayerFilterInfos_DESTROY(this.Pointer);
        }
    }
}
