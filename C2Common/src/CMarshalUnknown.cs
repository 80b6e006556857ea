using System;
using System.Runtime.InteropServices;

namespace C2Common
{
    /// <summary>
    /// Holds an object's IUnknown pointer, for native helpers that take one, until it is disposed.
    /// </summary>
    public class CMarshalUnknown : IDisposable
    {
        private IntPtr m_unknown;

        public CMarshalUnknown(object obj)
        {
            m_unknown = Marshal.GetIUnknownForObject(obj);
        }

        public IntPtr UnknownPtr
        {
            get { return m_unknown; }
        }

        public void Dispose()
        {
            if (m_unknown != IntPtr.Zero)
            {
                Marshal.Release(m_unknown);
                m_unknown = IntPtr.Zero;
            }
        }
    }
}
