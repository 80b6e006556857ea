/*
 * Compresses a file or a directory into a target file, and expands a compressed file into a
 * directory, by calling routines in the x86 or x64 build of the native library chosen by pointer
 * size. Each public method prepares a 1024-character error record, calls the matching import and
 * throws if the record reports an error.
 */
using System;
using System.Runtime.InteropServices;
using C2Common.ErrorInfo;
using System.Net.NetworkInformation;

namespace ER.Native.Lib.Interop
{
    public static class CZipper
    {
        /// <summary>
        /// The compression imports take the source path first and the target second, but
        /// UncompressDirectory takes the target directory first and the source file second.
        /// </summary>
        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "CompressFile", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern int CompressFile_x86(string strSourceFilePath, string strTargetFilePath, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "CompressFile", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern int CompressFile_x64(string strSourceFilePath, string strTargetFilePath, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "CompressDirectory", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern int CompressDirectory_x86(string strSoruceDirectoryPath, string strTargetFilePath, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "CompressDirectory", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern int CompressDirectory_x64(string strSoruceDirectoryPath, string strTargetFilePath, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "UncompressDirectory", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern int UncompressDirectory_x86(string strTargetDirectoryPath, string strSourceFilePath, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "UncompressDirectory", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern int UncompressDirectory_x64(string strTargetDirectoryPath, string strSourceFilePath, ref ErrorInfo result);

        /// <summary>
        /// Paths are passed through unchecked, so null or missing paths are dealt with only through
        /// whatever the native routine reports in the error record.
        /// </summary>
        public static void CompressFile(string strSourceFilePath, string strTargetFilePath)
        {
            ErrorInfo errInfo = new ErrorInfo();
            // As in the other wrappers, the length starts at 1024, so a call succeeds only if the
            // native code brings it down to zero or below; the 1024 NULs are the message space it
            // may write into.
            errInfo.m_nErrorInfoMessageLength = 1024;
            errInfo.m_strErrorInfoMessage = new string('\0', (int)errInfo.m_nErrorInfoMessageLength);


            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                CompressFile_x64(strSourceFilePath, strTargetFilePath, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                CompressFile_x86(strSourceFilePath, strTargetFilePath, ref errInfo);
            }

            // A failure is raised as a plain Exception with the native message, so callers cannot
            // tell compression errors apart from other failures by type.
            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }
        }

        /// <summary>
        /// Same flow as CompressFile; only the native entry point differs.
        /// </summary>
        public static void CompressDirectory(string strSourceDirectoryPath, string strTargetFilePath)
        {
            ErrorInfo errInfo = new ErrorInfo();
            errInfo.m_nErrorInfoMessageLength = 1024;
            errInfo.m_strErrorInfoMessage = new string('\0', (int)errInfo.m_nErrorInfoMessageLength);


            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                CompressDirectory_x64(strSourceDirectoryPath, strTargetFilePath, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                CompressDirectory_x86(strSourceDirectoryPath, strTargetFilePath, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }
        }

        /// <summary>
        /// The public parameters run source file then target directory, while the native call takes
        /// them reversed; the swap is made in both branches below, so changing either signature
        /// means updating both calls.
        /// </summary>
        public static void UncompressDirectory(string strSourceFilePath, string strTargetDirPath)
        {
            ErrorInfo errInfo = new ErrorInfo();
            errInfo.m_nErrorInfoMessageLength = 1024;
            errInfo.m_strErrorInfoMessage = new string('\0', (int)errInfo.m_nErrorInfoMessageLength);


            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                UncompressDirectory_x64(strTargetDirPath, strSourceFilePath, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                UncompressDirectory_x86(strTargetDirPath, strSourceFilePath, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }
        }
    }
}
