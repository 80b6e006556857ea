using System.Linq;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Fills a plain-text template: text values as they are, links by their text, no images.
    /// </summary>
    public class CParserPureText : CParserBase
    {
        protected override string EncodeTag(string strTag)
        {
            return strTag;
        }

        protected override string Render(CPlaceholderValue value)
        {
            CPlaceholderValueString text = value as CPlaceholderValueString;
            if (text != null)
            {
                return text.Value;
            }
            CPlaceholderValueLinks links = value as CPlaceholderValueLinks;
            return links == null ? string.Empty : string.Join(", ", links.Links.Select(x => string.IsNullOrEmpty(x.Value) ? x.Key : x.Value));
        }
    }
}
