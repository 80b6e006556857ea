/*
 * Implements the URL and licensing members the editor dialogs read from their host. It returns
 * fixed addresses and counts each licensing launch, so tests can see whether a dialog triggered
 * one.
 */
using C2HtmlEditor.Common;
using C2WinControls;

namespace HtmlEditor.Tests
{
    /// <summary>
    /// The addresses and licensing call a host gives the dialogs; counts the licensing launches.
    /// </summary>
    class CTestConfig : IEditorStartupConfigUrls, CDlgDemoExpired.IConfig
    {
        /// <summary>
        /// Starts at 0 and rises by one per LaunchLicensingModule call; the demo-expired test
        /// expects exactly 1 after one click.
        /// </summary>
        public int LicensingLaunches;

        public string UrlADPhotosWithSTS { get { return "https://www.example.com/ad-photos"; } }

        public string UrlHelpTemplateEditorInsertHyperlink { get { return "https://www.example.com/help/hyperlink"; } }

        public string UrlHelpTemplateEditorInsertQRCodeImage { get { return "https://www.example.com/help/qr"; } }

        public string ProductName { get { return "Test product"; } }

        public string UrlDemoExpiredPurchaseFullVersion { get { return "https://www.example.com/buy"; } }

        public void LaunchLicensingModule()
        {
            LicensingLaunches++;
        }
    }
}
