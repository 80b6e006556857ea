using System;

namespace ER.Shared.Settings
{
    /// <summary>
    /// An HTML template of the editor's template library: its HTML and the file it came from.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplateDescHtml
    {
        public bool Visible { get; set; }

        public string TemplateText { get; set; } = string.Empty;

        public string TemplateFilePath { get; set; } = string.Empty;
    }

    /// <summary>
    /// An RTF template of the editor's template library.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplateDescRtf
    {
        public bool Visible { get; set; }

        public string TemplateText { get; set; } = string.Empty;
    }

    /// <summary>
    /// A plain-text template of the editor's template library: its markup (RTF with fields) and its
    /// parser-ready text.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplateDescText
    {
        public bool Visible { get; set; }

        public string MarkupTemplateText { get; set; } = string.Empty;

        public string ParserReadyTemplateText { get; set; } = string.Empty;
    }
}
