using System.Runtime.InteropServices;

namespace C2Common.ErrorInfo
{
    /// <summary>
    /// Error buffer handed by reference to the native library: the length is preset to the room
    /// in the buffer and the native side sets it to 0 on success or to the message length on failure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ErrorInfo
    {
        public const int MaxMessageLength = 1024;

        public uint m_nErrorInfoMessageLength;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxMessageLength)]
        public string m_strErrorInfoMessage;

        public ErrorInfo(int nBufferSize)
        {
            m_nErrorInfoMessageLength = (uint)nBufferSize;
            m_strErrorInfoMessage = new string('\0', nBufferSize);
        }
    }
}
