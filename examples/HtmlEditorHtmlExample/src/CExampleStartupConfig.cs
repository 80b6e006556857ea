/*
 * Builds the startup settings object that the HTML editor form is opened with. The constructor
 * fills one placeholder container, "Dynamic fields". It holds a nested "Sender" group with three
 * sender properties, followed by four other placeholders at the top level. The class also
 * implements the common-config and URL interfaces itself, so CommonConfig and Urls both hand back
 * the same instance. Every feature flag returns true, and Create and Reset do nothing.
 */
using C2HtmlEditor.Common;
using Common;
using ER.Shared.Placeholders;
using Settings;

namespace HtmlEditorHtmlExample
{
    /// <summary>
    /// What the admin program opens the editor with: every panel on, the help addresses, and the
    /// dynamic fields offered (sender properties in a group of their own).
    /// </summary>
    public class CExampleStartupConfig : IEditorStartupConfig, IEditorStartupConfigUrls, IServiceCommonConfig
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the container already exists
        /// when the constructor adds the sender group and the other placeholders to it.
        /// </summary>
        private readonly CEditorPlaceholderPrototypes m_prototypes = new CEditorPlaceholderPrototypes("Dynamic fields");

        public CExampleStartupConfig()
        {
            CEditorPlaceholderPrototypes sender = new CEditorPlaceholderPrototypes("Sender");
            sender.Add(new PlaceholderSenderProperty("Name"));
            sender.Add(new PlaceholderSenderProperty("Title"));
            sender.Add(new PlaceholderSenderProperty("E-mail"));
            // The sender group is added as a subcontainer, so its three properties appear grouped
            // under "Sender" rather than next to the date, counter, subject and QR code
            // placeholders.
            m_prototypes.AddSubcontainer(sender);
            m_prototypes.Add(new PlaceholderDateTime());
            m_prototypes.Add(new PlaceholderCounter());
            m_prototypes.Add(new PlaceholderMessageSubject());
            m_prototypes.Add(new PlaceholderQRCode());
        }

        /// <summary>
        /// Returns this, since the class is its own IServiceCommonConfig.
        /// </summary>
        public IServiceCommonConfig CommonConfig { get { return this; } }

        public IEditorStartupConfigUrls Urls { get { return this; } }

        public IPlaceholdersPrototypes PlaceholdersPrototypesHtml { get { return m_prototypes; } }

        public bool EnableInsertPictures { get { return true; } }

        public bool PlainTextEnabled { get { return true; } }

        public bool RTFEnabled { get { return true; } }

        public bool ShowPreviewButton { get { return true; } }

        public bool SignaturesPanelVisible { get { return true; } }

        public string UrlADPhotosWithSTS { get { return "https://www.example.com/ad-photos"; } }

        public string UrlHelpTemplateEditorInsertHyperlink { get { return "https://www.example.com/help/insert-hyperlink"; } }

        public string UrlHelpTemplateEditorInsertQRCodeImage { get { return "https://www.example.com/help/insert-qr-code"; } }

        public string ProductName { get { return CEditorConfig.ProductName; } }

        /// <summary>
        /// False, so a settings change does not ask for the process to be stopped.
        /// </summary>
        public bool KillAfterSettingsChange { get { return false; } }

        /// <summary>
        /// The body is empty, so nothing is taken from or registered in the parent container.
        /// </summary>
        public void Create(IServicesContainer parentContainer)
        {
        }

        public void Reset()
        {
        }
    }
}
