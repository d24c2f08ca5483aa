/*
 * Wraps a native set of layer data: how many layers and layer filters it holds, each layer's ID
 * and name, and which layer and filter are the defaults. Scalar outputs travel through temporary
 * Dtk_Int32, Dtk_ID or Dtk_String objects. Their pointers are filled by the native call, whose
 * status goes to Dtk_ErrorStatus.Check, and are then read back before the using block disposes
 * them. Layer filters are returned as new Dtk_LayerFilterInfos wrappers after a range check
 * against GetNumLayerFilters.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_LayerInfosSet : DtkBaseClass, IDtk_LayerInfosSet
    {
        #region DLL
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_LayerInfosSet_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_LayerInfosSet_DESTROY(IntPtr infoSet);

        [DllImport("DtkApiWrapper.dll", EntryPoint = "Dtk_Info_IsNull", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_LayerInfosSet_IsNull(IntPtr infoSet);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_LayerInfosSet_GetDefaultLayer(IntPtr infoSet, IntPtr outDefaultLayer);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_LayerInfosSet_GetDefaultLayerFilter(IntPtr infoSet, IntPtr outDefaultLayerFilter);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_LayerInfosSet_GetLayerFilterByPos(IntPtr infoSet, int layerFilterPos);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_LayerInfosSet_GetLayerID(IntPtr infoSet, int layerPos, IntPtr outLayerID);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_LayerInfosSet_GetLayerName(IntPtr infoSet, int layerPos, IntPtr outLayerName);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_LayerInfosSet_GetNumLayerFilters(IntPtr infoSet);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_LayerInfosSet_GetNumLayers(IntPtr infoSet);

        /// <summary>
        /// CharSet.Unicode marshals the managed name parameter as a UTF-16 string for the native
        /// call.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern DtkErrorStatus Dtk_LayerInfosSet_SetLayerName(IntPtr infoSet, int layerPos, string name);
        #endregion DLL

        #region ctor
        public Dtk_LayerInfosSet()
        {
            this.Pointer = Dtk_LayerInfosSet_INIT();
        }

        public Dtk_LayerInfosSet(IntPtr infoSetPointer)
        {
            this.Pointer = infoSetPointer;
        }
        #endregion ctor

        public int GetDefaultLayer()
        {
            CheckClass();
            // -1 is only a starting value; it is overwritten by tmp.GetValue whenever execution
            // reaches that line.
            int defaultLayerIndex = -1;
            using (var tmp = new Dtk_Int32())
            {
                // The native call writes the default layer index into the temporary Dtk_Int32
                // through its pointer. The status is checked before the value is read back.
                Dtk_ErrorStatus.Check(Dtk_LayerInfosSet_GetDefaultLayer(this.Pointer, tmp.Pointer));
                defaultLayerIndex = tmp.GetValue();
            }

            return defaultLayerIndex;
        }

        public int GetDefaultLayerFilter()
        {
            CheckClass();
            int defaultLayerFilterIndex = -1;
            using (var tmp = new Dtk_Int32())
            {
                // Same out-slot pattern as GetDefaultLayer, but for the default filter index.
                Dtk_ErrorStatus.Check(Dtk_LayerInfosSet_GetDefaultLayerFilter(this.Pointer, tmp.Pointer));
                defaultLayerFilterIndex = tmp.GetValue();
            }

            return defaultLayerFilterIndex;
        }

        public IDtk_LayerFilterInfos GetLayerFilterByPos(int layerFilterPos)
        {
            CheckClass();
            // The bound comes from a live GetNumLayerFilters call. With 2 filters, positions 0 and
            // 1 pass, and 2 fails before the native lookup.
            CheckIntParam(0 <= layerFilterPos && layerFilterPos < GetNumLayerFilters());
            return new Dtk_LayerFilterInfos(Dtk_LayerInfosSet_GetLayerFilterByPos(this.Pointer, layerFilterPos));
        }

        public uint GetLayerID(int layerPos)
        {
            CheckClass();
            uint layerID = 0;
            // A temporary Dtk_ID acts as the out-slot for the unsigned layer ID. It is read after
            // the status check and then disposed.
            using (var tmp = new Dtk_ID())
            {
                Dtk_ErrorStatus.Check(Dtk_LayerInfosSet_GetLayerID(this.Pointer, layerPos, tmp.Pointer));
                layerID = tmp.GetValue();
            }

            return layerID;
        }

        public string GetLayerName(int layerPos)
        {
            CheckClass();
            string layerName = "";
            using (var tmp = new Dtk_String())
            {
                Dtk_ErrorStatus.Check(Dtk_LayerInfosSet_GetLayerName(this.Pointer, layerPos, tmp.Pointer));
                // If the native string is still null after a successful status, a fixed
                // placeholder text is returned instead of calling GetValue on it.
                if (tmp.IsNull())
                {
                    layerName = "STRING OBJECT WAS NULL";
                }
                else
                    layerName = tmp.GetValue();
            }

            return layerName;
        }

        public int GetNumLayerFilters()
        {
            CheckClass();
            return Dtk_LayerInfosSet_GetNumLayerFilters(this.Pointer);
        }

        public int GetNumLayers()
        {
            CheckClass();
            return Dtk_LayerInfosSet_GetNumLayers(this.Pointer);
        }

        public void SetLayerName(int layerPos, string name)
        {
            CheckClass();
            // The managed string is marshalled directly as UTF-16 with no intermediate Dtk_String.
            // The returned status is checked instead of being returned to the caller.
            Dtk_ErrorStatus.Check(Dtk_LayerInfosSet_SetLayerName(this.Pointer, layerPos, name));
        }

        protected override void DisposePointer()
        {
            Dtk_LayerInfosSet_DESTROY(this.Pointer);
        }
    }
}
