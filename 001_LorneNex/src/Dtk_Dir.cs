using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Dir: DtkBaseClass, IDtk_Dir
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Dir_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Dir_DESTROY(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern double Dtk_Dir_GetCoord(IntPtr ptr, Int32 index);

        
        /// <include file='../doc/Dtk_Dir.xml' path='Dtk/Dtk_Dir[@name="Dtk_Dir()"]/*'/>
        public Dtk_Dir(){ Pointer = Dtk_Dir_INIT(); }
        
        /// <include file='../doc/Dtk_Dir.xml' path='Dtk/Dtk_Dir[@name="Dtk_Dir(IntPtr ptr)"]/*'/>
        public Dtk_Dir(IntPtr ptr) { Pointer = ptr; }
        
        /// <include file='../doc/Dtk_Dir.xml' path='Dtk/Dtk_Dir[@name="Values()"]/*'/>
        public double[] GetValues()
        {
            // A direction always has three coordinates, indexed 0 to 2, and each one is read
            // through the checked GetCoord.
            double[] retVal = new double[3];
            for (int i = 0; i < 3; i++)
            {
                retVal[i] = GetCoord(i);
            }
            return retVal;
        }

        /// <include file='../doc/Dtk_Dir.xml' path='Dtk/Dtk_Dir[@name="Coord()"]/*'/>
        public double GetCoord(int index)
        {
            CheckClass();
            // Only indices 0, 1 and 2 are accepted.
            CheckIntParam(0 <= index && index < 3);
            return Dtk_Dir_GetCoord(Pointer, index);
        }
        
        /// <summary>
        /// <para>Deletes the current object.</para>
        /// <para>Call This method when the instance has been created.</para>
        /// <para>If the object is directly obtained from the topology provided by
        /// <link linkend="apiDmod">DMOD API</link>, there is no need to call this method.</para>
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_Dir_DESTROY(Pointer);
        }

    }
}
