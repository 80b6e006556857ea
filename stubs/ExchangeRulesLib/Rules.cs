// Stands in for the disclaimer rules of the old product's ExchangeRulesLib.dll (CalneLia Exchange Rules
// 2007/2010): who a rule is for and not for, the phrases that exclude a message, and the disclaimer's text
// and HTML templates with where it goes.
using System.Collections.Generic;

namespace ExchangeRulesLib
{
    /// <summary>
    /// Where a disclaimer goes: appended to the message, or above the quoted text of a reply.
    /// </summary>
    public enum EnumInsertOption
    {
        Append,
        AboveQuotedText
    }

    /// <summary>
    /// Where a phrase is looked for.
    /// </summary>
    public enum ContentFilterSearchType
    {
        SubjectAndBody,
        Body,
        Subject
    }

    /// <summary>
    /// A phrase whose presence excludes the message from the rule, removed from it when RemovePhrase is set.
    /// </summary>
    public class ContentFilter
    {
        public string Phrase { get; set; }

        public ContentFilterSearchType SearchType { get; set; }

        public bool RemovePhrase { get; set; }
    }

    /// <summary>
    /// A rule's phrases; they take part only when Enabled.
    /// </summary>
    public class ContentFilterCollection : List<ContentFilter>
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// A disclaimer rule: for the accepted senders and recipients, except the excluded ones and the
    /// messages holding its phrases, it adds the text or HTML template (by the message's format).
    /// </summary>
    public class CRuleDescDisclaimer
    {
        public string Name { get; set; }

        public bool Active { get; set; }

        public string Description { get; set; }

        public CUserFiltersCollection AcceptedSenders { get; } = new CUserFiltersCollection();

        public CUserFiltersCollection AcceptedRecipients { get; } = new CUserFiltersCollection();

        public CUserFiltersCollection ExcludedSenders { get; } = new CUserFiltersCollection();

        public CUserFiltersCollection ExcludedRecipients { get; } = new CUserFiltersCollection();

        public ContentFilterCollection ContentFilter { get; } = new ContentFilterCollection();

        public string PureTextDisclaimerTemplatePath { get; set; }

        public string HtmlDisclaimerTemplatePath { get; set; }

        public bool DontAddIfExists { get; set; }

        public EnumInsertOption DisclaimerInsertOptions { get; set; }

        public bool ContinueProcessingAfterMe { get; set; }
    }

    /// <summary>
    /// The rules, in their order.
    /// </summary>
    public class CRuleDescContainer : List<CRuleDescDisclaimer>
    {
    }
}
