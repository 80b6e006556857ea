using System;

namespace ER.Shared.Settings
{
    /// <summary>
    /// The HTML templates of a library item, one per signature part.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplatesHtml
    {
        public CDisclaimerTemplateDescHtml Top { get; } = new CDisclaimerTemplateDescHtml();

        public CDisclaimerTemplateDescHtml Bottom { get; } = new CDisclaimerTemplateDescHtml();

        public CDisclaimerTemplateDescHtml Left { get; } = new CDisclaimerTemplateDescHtml();

        public CDisclaimerTemplateDescHtml Right { get; } = new CDisclaimerTemplateDescHtml();
    }

    /// <summary>
    /// The plain-text templates of a library item, above and below the message.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplatesPureText
    {
        public CDisclaimerTemplateDescText Top { get; } = new CDisclaimerTemplateDescText();

        public CDisclaimerTemplateDescText Bottom { get; } = new CDisclaimerTemplateDescText();
    }

    /// <summary>
    /// The RTF templates of a library item, above and below the message.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplatesRTF
    {
        public CDisclaimerTemplateDescRtf Top { get; } = new CDisclaimerTemplateDescRtf();

        public CDisclaimerTemplateDescRtf Bottom { get; } = new CDisclaimerTemplateDescRtf();
    }
}
