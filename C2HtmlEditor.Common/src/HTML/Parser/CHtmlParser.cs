using System.Collections.Generic;
using System.Text.RegularExpressions;
using Common;
using ER.Shared.Placeholders.Utils;

namespace C2HtmlEditor.Common.HTML.Parser
{
    /// <summary>
    /// A piece of a template's HTML.
    /// </summary>
    public interface ITextFragment
    {
        string Value { get; }
    }

    /// <summary>
    /// HTML as written.
    /// </summary>
    public class CTextFragment : ITextFragment
    {
        public CTextFragment(string strValue)
        {
            Value = strValue;
        }

        public string Value { get; private set; }
    }

    /// <summary>
    /// A dynamic field or remove-text tag (a SPAN whose id is C2Field, C2RTOpen or C2RTClose and whose
    /// alt is the placeholder's blob), with the markup inside the span before and after its "{...}"
    /// text. Placeholder is null when the blob does not decode.
    /// </summary>
    public class CTextFragmentPlaceholder : ITextFragment
    {
        public CTextFragmentPlaceholder(string strValue, IPlaceholderDesc placeholder, string strInnerLeadingHtml, string strInnerClosingHtml)
        {
            Value = strValue;
            Placeholder = placeholder;
            InnerLeadingHtml = strInnerLeadingHtml;
            InnerClosingHtml = strInnerClosingHtml;
        }

        public string Value { get; private set; }

        public IPlaceholderDesc Placeholder { get; private set; }

        public string InnerLeadingHtml { get; private set; }

        public string InnerClosingHtml { get; private set; }
    }

    /// <summary>
    /// Splits a template's HTML into plain HTML and its fields, in order.
    /// </summary>
    public class CHtmlParser
    {
        private static readonly Regex s_field = new Regex(
            @"<span\b[^>]*?\bid\s*=\s*[""']?(C2Field|C2RTOpen|C2RTClose)\b[^>]*>(?<inner>.*?)</span>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex s_alt = new Regex(@"\balt\s*=\s*(""(?<v>[^""]*)""|'(?<v>[^']*)'|(?<v>[^\s>]+))", RegexOptions.IgnoreCase);

        private static readonly Regex s_text = new Regex(@"^(?<lead>(<[^>]*>)*)\{[^}]*\}(?<close>.*)$", RegexOptions.Singleline);

        public IEnumerable<ITextFragment> Proceed(string strHtml)
        {
            List<ITextFragment> fragments = new List<ITextFragment>();
            int position = 0;
            foreach (Match match in s_field.Matches(strHtml ?? string.Empty))
            {
                if (match.Index > position)
                {
                    fragments.Add(new CTextFragment(strHtml.Substring(position, match.Index - position)));
                }
                string strOpenTag = match.Value.Substring(0, match.Value.IndexOf('>') + 1);
                Match alt = s_alt.Match(strOpenTag);
                IPlaceholderDesc placeholder = null;
                try
                {
                    placeholder = alt.Success ? CPlaceholderHelper.PlaceholderFromBlob(alt.Groups["v"].Value) : null;
                }
                catch (System.Exception)
                {
                }
                Match inner = s_text.Match(match.Groups["inner"].Value);
                if (placeholder == null)
                {
                    fragments.Add(new CTextFragment(match.Value));
                }
                else
                {
                    fragments.Add(new CTextFragmentPlaceholder(match.Value, placeholder,
                        inner.Success ? inner.Groups["lead"].Value : string.Empty, inner.Success ? inner.Groups["close"].Value : string.Empty));
                }
                position = match.Index + match.Length;
            }
            if (position < (strHtml ?? string.Empty).Length)
            {
                fragments.Add(new CTextFragment(strHtml.Substring(position)));
            }
            return fragments;
        }
    }
}
