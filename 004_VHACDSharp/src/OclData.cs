/*
 * Holds a native pointer from VHACD.GetProgram for passing back into OCLInit.
 */
using System;

namespace VHACD_Sharp
{
    public class OclData
    {
        public IntPtr m_pNativeObject;

        public OclData(IntPtr ptr)
        {
            m_pNativeObject = ptr;
        }

    }
}
