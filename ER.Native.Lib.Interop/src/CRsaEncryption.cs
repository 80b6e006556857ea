/*
 * Passes a string to a native encode or decode routine and returns the string it produces, using
 * the 32- or 64-bit build of the same native library according to the process's pointer size.
 * Encode and Decode follow one pattern. Each returns early on empty input, then prepares an error
 * record and calls the matching import. A reported error is turned into an exception.
 */
using System;
using System.Runtime.InteropServices;
using C2Common.ErrorInfo;

namespace ER.Native.Lib.Interop
{
    public class CRsaEncryption
    {
        /// <summary>
        /// Each entry point is declared twice, once per library build, with identical Unicode,
        /// cdecl signatures; only the pair matching the running process is ever called.
        /// </summary>
        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "RSAEncodeString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern string RSAEncodeString_x86(string str, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "RSADecodeString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern string RSADecodeString_x86(string str, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "RSAEncodeString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern string RSAEncodeString_x64(string str, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "RSADecodeString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern string RSADecodeString_x64(string str, ref ErrorInfo result);


        public static string Encode(string strData)
        {
            // Null and empty input both return String.Empty without touching native code, so a
            // null never reaches the marshaler.
            if (String.IsNullOrEmpty(strData))
                return String.Empty;

            ErrorInfo errInfo = new ErrorInfo();
            // The length starts at 1024 and the message is 1024 NUL characters. Because the length
            // is nonzero before the call, the call counts as a success only if the native code
            // lowers it to zero or below.
            errInfo.m_nErrorInfoMessageLength = 1024;
            errInfo.m_strErrorInfoMessage = new string('\0', (int)errInfo.m_nErrorInfoMessageLength);

            string outStr = "";
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so this picks the
            // library build that can load into the current process.
            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                outStr = RSAEncodeString_x64(strData, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                outStr = RSAEncodeString_x86(strData, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }

            return outStr;
        }

        public static string Decode(string strData)
        {
            // Same as Encode: null or empty input yields String.Empty, and an error comes back as
            // a plain Exception carrying the native message.
            if (String.IsNullOrEmpty(strData))
                return String.Empty;

            ErrorInfo errInfo = new ErrorInfo();
            errInfo.m_nErrorInfoMessageLength = 1024;
            errInfo.m_strErrorInfoMessage = new string('\0', (int)errInfo.m_nErrorInfoMessageLength);

            string outStr = "";
            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                outStr = RSADecodeString_x64(strData, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                outStr = RSADecodeString_x86(strData, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }

            return outStr;
        }
    }
}
