using C2Common.Testing;

namespace C2HtmlEditor.Common
{
    /// <summary>
    /// The web addresses the editor's dialogs open: help pages and the AD Photos product page.
    /// </summary>
    [UrlClass]
    public interface IEditorStartupConfigUrls
    {
        [Url]
        string UrlADPhotosWithSTS { get; }

        [Url]
        string UrlHelpTemplateEditorInsertHyperlink { get; }

        [Url]
        string UrlHelpTemplateEditorInsertQRCodeImage { get; }
    }
}
