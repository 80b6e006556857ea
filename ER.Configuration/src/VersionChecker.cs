/*
 * Reads the file version of a fixed DLL located beside the executing assembly.
 */
namespace ER.Configuration
{
	using System.IO;
	using System.Diagnostics;
	using System.Reflection;

	public class VersionChecker
	{
		public static string GetVersion()
		{
			return FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "CalneLia.ER.Configuration.dll")).FileVersion;
		}
	}
}
