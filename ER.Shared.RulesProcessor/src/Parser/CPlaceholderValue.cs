using System.Collections.Generic;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Whether a placeholder's text is plain text, encoded for the template's format, or HTML
    /// markup, written into an HTML template as it is.
    /// </summary>
    public enum EnumPlaceholderValueFormat
    {
        Text,
        Html
    }

    /// <summary>
    /// A placeholder's value before a parser writes it in its template's format.
    /// </summary>
    public abstract class CPlaceholderValue
    {
        /// <summary>
        /// An empty value removes the text between remove-text tags around it.
        /// </summary>
        public abstract bool IsEmpty { get; }
    }

    /// <summary>
    /// A text value: plain text or HTML markup.
    /// </summary>
    public class CPlaceholderValueString : CPlaceholderValue
    {
        public CPlaceholderValueString(string strValue, EnumPlaceholderValueFormat format)
        {
            Value = strValue ?? string.Empty;
            Format = format;
        }

        public string Value { get; private set; }

        public EnumPlaceholderValueFormat Format { get; private set; }

        public override bool IsEmpty
        {
            get { return Value.Length == 0; }
        }
    }

    /// <summary>
    /// Links, each an address and the text shown for it: a link in HTML and RTF, its text in plain text.
    /// </summary>
    public class CPlaceholderValueLinks : CPlaceholderValue
    {
        public CPlaceholderValueLinks(IEnumerable<KeyValuePair<string, string>> links)
        {
            Links = new List<KeyValuePair<string, string>>(links);
        }

        /// <summary>
        /// Address (key) and shown text (value) of each link.
        /// </summary>
        public List<KeyValuePair<string, string>> Links { get; private set; }

        public override bool IsEmpty
        {
            get { return Links.Count == 0; }
        }
    }

    /// <summary>
    /// An image: its file name, bytes and the width to show it at (0: its own); HTML and RTF only.
    /// </summary>
    public class CPlaceholderValueImage : CPlaceholderValue
    {
        public CPlaceholderValueImage(string strFileName, byte[] payload, int nWidth)
        {
            FileName = strFileName;
            Payload = payload;
            Width = nWidth;
        }

        public string FileName { get; private set; }

        public byte[] Payload { get; private set; }

        public int Width { get; private set; }

        public override bool IsEmpty
        {
            get { return Payload == null || Payload.Length == 0; }
        }
    }
}
