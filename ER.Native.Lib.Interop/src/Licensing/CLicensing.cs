using System;
using C2Common.ErrorInfo;
using System.Runtime.InteropServices;
using System.Text;

namespace ER.Native.Lib.Interop.Licensing
{
    /// <summary>
    /// Thin wrappers over the native licensing exports. Each one loads the DLL whose bitness
    /// matches the process, because a process can only load a native library of its own bitness.
    /// </summary>
    public static class CLicensing
    {
        /// <summary>
        /// These imports declare no CallingConvention, so they use the platform default. The
        /// crypto, logon and zip imports declare Cdecl instead.
        /// </summary>
        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "QueryLicenseInfo", CharSet = CharSet.Unicode)]
        static extern void QueryLicenseInfo_x86(string strSettingsFilePath, ref LicenseInfo license, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "QueryLicenseInfo", CharSet = CharSet.Unicode)]
        static extern void QueryLicenseInfo_x64(string strSettingsFilePath, ref LicenseInfo license, ref ErrorInfo result);


        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "ValidateLicenseInfo", CharSet = CharSet.Unicode)]
        static extern void ValidateLicenseInfo_x86(string strSettingsFilePath, ref LicenseInfo license, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "ValidateLicenseInfo", CharSet = CharSet.Unicode)]
        static extern void ValidateLicenseInfo_x64(string strSettingsFilePath, ref LicenseInfo license, ref ErrorInfo result);


        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "RegisterUsageInDemoMode", CharSet = CharSet.Unicode)]
        static extern void RegisterUsageInDemoMode_x86(ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "RegisterUsageInDemoMode", CharSet = CharSet.Unicode)]
        static extern void RegisterUsageInDemoMode_x64(ref ErrorInfo result);


        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "ActivateLicenseOnline", CharSet = CharSet.Unicode)]
        static extern void ActivateLicenseOnline_x86(string strLicenseKey, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "ActivateLicenseOnline", CharSet = CharSet.Unicode)]
        static extern void ActivateLicenseOnline_x64(string strLicenseKey, ref ErrorInfo result);


        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "ActivateLicenseManually", CharSet = CharSet.Unicode)]
        static extern void ActivateLicenseManually_x86(string strLicenseKey, string strActivationCode, int nSeatsCount, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "ActivateLicenseManually", CharSet = CharSet.Unicode)]
        static extern void ActivateLicenseManually_x64(string strLicenseKey, string strActivationCode, int nSeatsCount, ref ErrorInfo result);


        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "AcquireRegistrationKey", CharSet = CharSet.Unicode)]
        static extern void AcquireRegistrationKey_x86(StringBuilder strRegistrationKey, int nBufferSize, ref ErrorInfo result);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "AcquireRegistrationKey", CharSet = CharSet.Unicode)]
        static extern void AcquireRegistrationKey_x64(StringBuilder strRegistrationKey, int nBufferSize, ref ErrorInfo result);

        // This method queries current license information (with no validation):
        public static LicenseInfo QueryLicenseInfo(string strSettingsFilePath)
        {
            // The error buffer has room for up to 1024 characters of message text.
            ErrorInfo errInfo = new ErrorInfo(1024);
            // Starts from the empty licence, so any fields the native code leaves untouched read
            // as a demo licence with no seats.
            LicenseInfo lcInfo = LicenseInfo.CreateEmpty();

            // IntPtr.Size is 8 only in a 64-bit process. Choosing the wrong DLL would fail with
            // BadImageFormatException.
            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                QueryLicenseInfo_x64(strSettingsFilePath, ref lcInfo, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                QueryLicenseInfo_x86(strSettingsFilePath, ref lcInfo, ref errInfo);
            }

            // Failure is signalled only by a non-zero message length, not by a return value. The
            // message text becomes the exception text.
            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }

            return lcInfo;
        }

        // This method validates current license information:
        public static LicenseInfo ValidateLicenseInfo(string strSettingsFilePath)
        {
            ErrorInfo errInfo = new ErrorInfo(1024);
            LicenseInfo lcInfo = LicenseInfo.CreateEmpty();

            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                ValidateLicenseInfo_x64(strSettingsFilePath, ref lcInfo, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                ValidateLicenseInfo_x86(strSettingsFilePath, ref lcInfo, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }

            return lcInfo;
        }

        // This method registers usage in DEMO mode. This method should be called only
        // after the express results demo session has been successfully established:
        public static void RegisterUsageInDemoMode()
        {
            // The variable holds error details only. No licence data comes back from this call.
            ErrorInfo lcInfo = new ErrorInfo(1024);

            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                RegisterUsageInDemoMode_x64(ref lcInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                RegisterUsageInDemoMode_x86(ref lcInfo);
            }

            // If no exception is thrown here, the usage has been recorded.
            if (lcInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(lcInfo.m_strErrorInfoMessage);
            }
        }

        // This method activates the license over the Internet:
        public static void ActivateLicenseOnline(string strLicenseKey)
        {
            ErrorInfo errInfo = new ErrorInfo(1024);

            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                ActivateLicenseOnline_x64(strLicenseKey, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                ActivateLicenseOnline_x86(strLicenseKey, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }
        }

        // This method activates the license with the activation code issued for the registration code:
        public static void ActivateLicenseManually(string strLicenseKey, string strActivationCode, int nSeatsCount)
        {
            ErrorInfo errInfo = new ErrorInfo(1024);

            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                ActivateLicenseManually_x64(strLicenseKey, strActivationCode, nSeatsCount, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                ActivateLicenseManually_x86(strLicenseKey, strActivationCode, nSeatsCount, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }
        }

        // This method returns the registration code of this machine, for manual activation:
        public static string AcquireRegistrationKey()
        {
            ErrorInfo errInfo = new ErrorInfo(1024);
            StringBuilder strRegistrationKey = new StringBuilder(1024);

            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                AcquireRegistrationKey_x64(strRegistrationKey, strRegistrationKey.Capacity, ref errInfo);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                AcquireRegistrationKey_x86(strRegistrationKey, strRegistrationKey.Capacity, ref errInfo);
            }

            if (errInfo.m_nErrorInfoMessageLength > 0)
            {
                // error occured:
                throw new Exception(errInfo.m_strErrorInfoMessage);
            }

            return strRegistrationKey.ToString();
        }

    }
}
