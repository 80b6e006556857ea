/*
 * Runs the transport agent install or uninstall as one pass in a Windows Forms dialog. OnLoad
 * takes the mode from the command line, shows it, and starts the timer. The first tick opens a
 * PowerShell runspace with the Exchange management snap-in. It then builds the step list for that
 * mode and runs it against the MSExchangeTransport service, and closes the runspace afterwards.
 * Each step logs through LogInfoOrError into the output control. That control's error flag decides
 * whether the window exits by itself or waits for Close, and which exit code is set.
 */
using ER.Configuration;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Windows.Forms;
using AgentInstaller.Common;
using AgentInstaller.PowerShellExecutor;
using AgentInstaller.Steps;
using ServiceController = ServiceControlManager.ServiceController;

namespace AgentInstaller
{
	public partial class CMainWindowSinkInstaller : Form
    {
		string[] m_aCommandLineArgs;
		/// <summary>
		/// Opened in InitializeRunspace2013AndHigher, shared with the PowerShell executor for every
		/// step, and closed in the finally block of OnTimer.
		/// </summary>
		Runspace m_runspace;
		/// <summary>
		/// Set by OnLoad; chooses the step list and whether errors give exit code 1.
		/// </summary>
		bool m_bReinstallMode;

		public CMainWindowSinkInstaller(
		// parameters
			string[] aCommandLineArgs)
		{
			m_aCommandLineArgs = aCommandLineArgs;

			InitializeComponent();

			Text = CDefs.InstallerName;
		}

		//--------------------------------------------------------------------------

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			string mode = "uninstall";

			try
            {
                // Index 0 is skipped because Program passes Environment.GetCommandLineArgs, whose
                // first entry is the executable path.
                for (int i = 1; i < m_aCommandLineArgs.Length; ++i)
				{
					string entry = m_aCommandLineArgs[i];

					if (entry != null)
                    {
						entry = entry.Trim().ToLower();

						// This is a case-insensitive substring match, so any argument containing
						// reinstall, such as /Reinstall, switches to install mode. With no such
						// argument the mode stays uninstall.
						if (entry.Contains("reinstall"))
                        {
							m_bReinstallMode = true;
							mode = "install";
						}
					}
				}

				m_wndDescription.Text = string.Format("The installer is {0}ing the {1}.", mode, CDefs.TransportAgentName);
				m_wndOutput.ReportInfo(m_wndDescription.Text);

				// The steps run on the first tick, after the form is shown, rather than inside
				// OnLoad.
				m_timer.Start();
			}
			catch (Exception x)
			{
				MessageBox.Show(
					string.Format("Failed to {0} Microsoft Exchange Server transport agent.\n\nSystem error message:\n{1}", mode, x.Message),
					CProductConfig.ProductName + " Setup",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				Environment.ExitCode = m_bReinstallMode ? 1 : 0;

				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		//--------------------------------------------------------------------------

		private void OnTimer(
		// parameters
			object sender,
			EventArgs e)
		{
			// Stopped first so the steps run only once.
			m_timer.Stop();

			try
			{
				bool bInitializeSuccess = InitializeRunspace2013AndHigher();

				using (var controller = new ServiceController())
				{
					controller.ServiceName = "MSExchangeTransport";

					IPSExecutor powerShellExecutor = new PSExecutorEX2013AndHigher(m_runspace, LogInfoOrError);
					StepsExecutor.Execute(
						StepsBuilderTransportAgent.PrepareSteps(m_bReinstallMode, controller, powerShellExecutor, LogInfoOrError));

					m_wndOutput.ReportInfo("Finished.");
				}
			}
			catch (Exception x)
			{
				m_wndOutput.ReportError(x.Message);
			}
			finally
			{
				CloseRunspace();
			}

			// On errors the window stays open with the Close button visible so the log can be
			// read. In uninstall mode the exit code is still 0.
			if (m_wndOutput.ErrorsOccured)
			{
				m_wndButtonClose.Visible = true;
				Environment.ExitCode = m_bReinstallMode ? 1 : 0;
			}
			else
			{
				Environment.ExitCode = 0;
				this.DialogResult = DialogResult.OK;
				Application.Exit();
			}
		}

		//--------------------------------------------------------------------------

		private void OnCloseButtonClicked(
		// parameters
			object sender,
			EventArgs e)
		{
			Environment.ExitCode = m_wndOutput.ErrorsOccured ? (m_bReinstallMode ? 1 : 0) : 0;

			this.DialogResult = DialogResult.Cancel;
			Application.Exit();
		}

		//--------------------------------------------------------------------------

		private void LogInfoOrError(string strMessage, bool bLogAsError)
		{
			if (bLogAsError)
			{
				m_wndOutput.ReportError(strMessage);
			}
			else
			{
				m_wndOutput.ReportInfo(strMessage);
			}
		}

		//--------------------------------------------------------------------------

		private bool InitializeRunspace2013AndHigher()
		{
			var runspaceConfig = RunspaceConfiguration.Create();
			PSSnapInException exception = new PSSnapInException();
            runspaceConfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.SnapIn", out exception);
			m_runspace = RunspaceFactory.CreateRunspace(runspaceConfig);
			m_runspace.Open();

			return true;
		}

		//--------------------------------------------------------------------------

		private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			return null;
		}

		//--------------------------------------------------------------------------

		private void CloseRunspace()
		{
            try
            {
                if (m_runspace != null)
                {
                    m_runspace.Close();
                }
            }
            catch
            {
                // Do not report anything.
            }

		}
    }
}
