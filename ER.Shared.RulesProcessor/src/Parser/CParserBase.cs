using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Common;
using ER.Shared.Placeholders;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Fills a template: finds each placeholder of the context by its tag, written as the
    /// template's format writes it, and puts its value there (the custom calculator's first when
    /// it knows the placeholder), written in that format. Text between a remove-text open and close
    /// tag goes when a placeholder in it is empty; the tags always go.
    /// </summary>
    public abstract class CParserBase
    {
        private static readonly Regex s_bracedNames = new Regex(@"\{([^{}\\\r\n]+)\}");

        private CParserContext m_context;
        private CPlaceholderValueCalculator m_calculator;
        private Dictionary<IPlaceholderDesc, CPlaceholderValue> m_values;
        private Dictionary<IPlaceholderDesc, string> m_rendered;

        /// <summary>
        /// Asked first for each placeholder's value; the standard calculator answers what it doesn't know.
        /// </summary>
        public IPlaceholderValueCalculator CustomPlaceholdersCalculator { get; set; }

        public string Result { get; private set; }

        public void Proceed(string strTemplate, CParserContext context)
        {
            m_context = context;
            m_calculator = new CPlaceholderValueCalculator(context);
            m_values = new Dictionary<IPlaceholderDesc, CPlaceholderValue>();
            m_rendered = new Dictionary<IPlaceholderDesc, string>();
            string strText = Prepare(strTemplate ?? string.Empty);

            // Without a collection every {Name} of the template is a sender property.
            IEnumerable<IPlaceholderDesc> placeholders = context.Placeholders
                ?? s_bracedNames.Matches(strText).Cast<Match>().Select(x => (IPlaceholderDesc)new PlaceholderSenderProperty(x.Groups[1].Value));
            Dictionary<string, IPlaceholderDesc> tags = new Dictionary<string, IPlaceholderDesc>();
            foreach (IPlaceholderDesc placeholder in placeholders)
            {
                string strTag = EncodeTag(placeholder.Tag);
                if (!tags.ContainsKey(strTag))
                {
                    tags.Add(strTag, placeholder);
                }
            }
            if (tags.Count == 0)
            {
                Result = strText;
                return;
            }

            string strTags = string.Join("|", tags.Keys.OrderByDescending(x => x.Length).Select(Regex.Escape));
            Regex regex = new Regex(SkippedPattern == null ? "(?<tag>" + strTags + ")" : "(" + SkippedPattern + ")|(?<tag>" + strTags + ")", RegexOptions.Singleline);
            List<Match> found = regex.Matches(strText).Cast<Match>().Where(x => x.Groups["tag"].Success).ToList();

            StringBuilder builder = new StringBuilder();
            int nPosition = 0;
            for (int i = 0; i < found.Count; i++)
            {
                IPlaceholderDesc placeholder = tags[found[i].Value];
                builder.Append(strText, nPosition, found[i].Index - nPosition);
                nPosition = found[i].Index + found[i].Length;
                if (placeholder is PlaceholderRtOpenTag)
                {
                    int nClose = found.FindIndex(i + 1, x => tags[x.Value] is PlaceholderRtCloseTag);
                    if (nClose > 0 && found.Skip(i + 1).Take(nClose - i - 1).Any(x => GetValue(tags[x.Value]).IsEmpty))
                    {
                        nPosition = found[nClose].Index + found[nClose].Length;
                        i = nClose;
                    }
                    continue;
                }
                string strValue;
                if (!m_rendered.TryGetValue(placeholder, out strValue))
                {
                    strValue = Render(GetValue(placeholder));
                    m_rendered.Add(placeholder, strValue);
                }
                builder.Append(strValue);
            }
            builder.Append(strText, nPosition, strText.Length - nPosition);
            Result = builder.ToString();
        }

        /// <summary>
        /// The template before tags are looked for.
        /// </summary>
        protected virtual string Prepare(string strTemplate)
        {
            return strTemplate;
        }

        /// <summary>
        /// Text in which tags are not looked for (markup); null when there is none.
        /// </summary>
        protected virtual string SkippedPattern
        {
            get { return null; }
        }

        /// <summary>
        /// A tag as the template's format writes it.
        /// </summary>
        protected abstract string EncodeTag(string strTag);

        /// <summary>
        /// A value written in the template's format.
        /// </summary>
        protected abstract string Render(CPlaceholderValue value);

        /// <summary>
        /// Each placeholder's value once a template; a failing or unknown placeholder is empty and logged.
        /// </summary>
        private CPlaceholderValue GetValue(IPlaceholderDesc placeholder)
        {
            CPlaceholderValue value;
            if (m_values.TryGetValue(placeholder, out value))
            {
                return value;
            }
            try
            {
                value = (CustomPlaceholdersCalculator == null ? null : CustomPlaceholdersCalculator.Proceed(placeholder)) ?? m_calculator.Proceed(placeholder);
                if (value == null && m_context.Log != null)
                {
                    m_context.Log.LogErrorMessage(string.Format("No value for the placeholder {0} ({1}).", placeholder.Tag, placeholder.GetType().Name));
                }
            }
            catch (Exception ex)
            {
                if (m_context.Log != null)
                {
                    m_context.Log.LogException(ex, string.Format("Failed to get the value of the placeholder {0}.", placeholder.Tag));
                }
            }
            value = value ?? new CPlaceholderValueString(string.Empty, EnumPlaceholderValueFormat.Text);
            m_values.Add(placeholder, value);
            return value;
        }
    }
}
