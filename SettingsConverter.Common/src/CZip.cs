/*
 * Declares a native call that unpacks an archive file into a directory.
 */
using System.Runtime.InteropServices;


namespace SettingsConverter.Common
{
	public class CZip
	{
		/// <summary>
		/// Arguments go target directory first, then archive; SetLastError keeps the native error
		/// code.
		/// </summary>
		[DllImport("ConversionLibs\\CalneLia.Zip.dll", CharSet = CharSet.Unicode,
			CallingConvention = CallingConvention.StdCall,
			SetLastError = true)]
		public static extern uint C2UncompressDirectory([MarshalAs(UnmanagedType.LPWStr)] string strTargetDirPath, [MarshalAs(UnmanagedType.LPWStr)] string strArchiveFile);
	}
}
