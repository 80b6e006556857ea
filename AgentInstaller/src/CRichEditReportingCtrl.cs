/*
 * Shows the installer log in a rich text box, errors in red and info in black, each on its own
 * line. Clicked link text is passed to an opener, with a message box on failure.
 */
using ER.Configuration;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AgentInstaller
{
    public partial class CRichEditReportingCtrl : UserControl
    {
		protected bool m_bErrorsOccured;

		public CRichEditReportingCtrl()
		{
			InitializeComponent();
		}

		//------------------------------------------------------------------------

		public void ReportError(string strError)
		{
			m_wndEdit.SelectionColor = Color.Red;
			m_wndEdit.AppendText(strError);
			m_wndEdit.AppendText("\r\n");

			// Never cleared in this control, so a single error makes ErrorsOccured true for the
			// rest of the run.
			m_bErrorsOccured = true;

			// Lets the form repaint while the caller keeps the UI thread busy with installer
			// steps.
			Application.DoEvents();
		}

		//------------------------------------------------------------------------

		public void ReportInfo(string strInfo)
		{
			m_wndEdit.SelectionColor = Color.Black;
			m_wndEdit.AppendText(strInfo);
			m_wndEdit.AppendText("\r\n");

			Application.DoEvents();
		}

		//------------------------------------------------------------------------

		public bool ErrorsOccured
		{
			get
			{
				return m_bErrorsOccured;
			}
		}

        private void OnLinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.LinkText))
            {
                return;
            }

            try
            {
                C2.Interop.HyperlinkNavigator.Open(e.LinkText);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to open hyperlink.\r\n\r\n" + ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
