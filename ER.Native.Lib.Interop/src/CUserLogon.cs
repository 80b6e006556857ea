/*
 * Calls a native logon routine with a user name, password and domain, and returns the text that
 * routine writes into a caller-supplied buffer, choosing the x86 or x64 library build by pointer
 * size.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Text;
using C2Common.ErrorInfo;
using System.Net.NetworkInformation;


namespace ER.Native.Lib.Interop
{
    public static class CUserLogon
    {
        [DllImport("Er.Native.Lib.x86.dll", EntryPoint = "ExchangeRulesLogonUser", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 ExchangeRulesLogonUser_x86(string strUserName, string strPassword, string strDomainName, StringBuilder pszResultHexString, Int64 iResultBufferSize);

        [DllImport("Er.Native.Lib.x64.dll", EntryPoint = "ExchangeRulesLogonUser", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 ExchangeRulesLogonUser_x64(string strUserName, string strPassword, string strDomainName, StringBuilder pszResultHexString, Int64 iResultBufferSize);

        public static string LogonUser(string strUserName, string strPassword, string strDomainName)
        {
            // The 1024-character capacity is passed as the buffer size, so the native side is told
            // how much it may write; both builds get the same value.
            StringBuilder strBuilder = new StringBuilder(1024);
            Int32 returnValue = 0;

            if (8 == IntPtr.Size)
            {
                // 64-bit application:
                // invoke the x64 native method
                returnValue = ExchangeRulesLogonUser_x64(strUserName, strPassword, strDomainName, strBuilder, strBuilder.Capacity);
            }
            else
            {
                // 32-bit application:
                // invoke the x86 native method
                returnValue = ExchangeRulesLogonUser_x86(strUserName, strPassword, strDomainName, strBuilder, strBuilder.Capacity);
            }

            // Zero means success; any other value is wrapped in a Win32Exception, whose Message is
            // the system text for that code.
            if (0 != returnValue)
            {
                throw new Win32Exception(returnValue);
            }

            // Reached only on success; the marshaled buffer yields the characters up to the first
            // NUL the native code wrote.
            return strBuilder.ToString();
        }
    }
}
