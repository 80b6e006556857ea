using System.Drawing;

namespace C2HtmlEditor.Common.Descriptiors
{
    /// <summary>
    /// A hyperlink to insert: its text and address, with an optional tooltip and colour.
    /// </summary>
    public class CHyperlinkDesc : IHyperlinkDesc
    {
        public CHyperlinkDesc(string strText, string strUrl)
        {
            Text = strText;
            Url = strUrl;
        }

        public string Text { get; private set; }

        public string Url { get; private set; }

        public string Toolip { get; set; }

        public Color Color { get; set; }
    }

    /// <summary>
    /// A picture to insert from its address; the other attributes are optional.
    /// </summary>
    public class CPictureDesc : IPictureDesc
    {
        public CPictureDesc(string strUrl)
        {
            Url = strUrl;
        }

        public string Url { get; private set; }

        public string Tooltip { get; set; }

        public string Hyperlink { get; set; }

        public string Border { get; set; }

        public string HSpace { get; set; }

        public string VSpace { get; set; }

        public string Align { get; set; }

        public string Height { get; set; }

        public string Width { get; set; }
    }
}
