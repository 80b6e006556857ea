using System;
using System.Windows.Forms;

namespace AgentInstaller
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Passes the full command line, with the executable path at index 0.
			Application.Run(new CMainWindowSinkInstaller(Environment.GetCommandLineArgs()));
		}
	}
}
