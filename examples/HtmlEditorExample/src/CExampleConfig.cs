using System;
using C2HtmlEditor.Common;
using C2WinControls;

namespace HtmlEditorExample
{
    /// <summary>
    /// What the admin program gives the dialogs: the web addresses they open and, for the trial
    /// dialog, the product name and the licensing module, here a line in the log.
    /// </summary>
    public class CExampleConfig : IEditorStartupConfigUrls, CDlgDemoExpired.IConfig
    {
        private readonly Action<string> m_log;

        public CExampleConfig(Action<string> log)
        {
            m_log = log;
        }

        public string UrlADPhotosWithSTS
        {
            get { return "https://www.example.com/ad-photos"; }
        }

        public string UrlHelpTemplateEditorInsertHyperlink
        {
            get { return "https://www.example.com/help/insert-hyperlink"; }
        }

        public string UrlHelpTemplateEditorInsertQRCodeImage
        {
            get { return "https://www.example.com/help/insert-qr-code"; }
        }

        public string ProductName
        {
            get { return CEditorConfig.ProductName; }
        }

        public string UrlDemoExpiredPurchaseFullVersion
        {
            get { return "https://www.example.com/buy"; }
        }

        public void LaunchLicensingModule()
        {
            m_log("Licensing module launched");
        }
    }
}
