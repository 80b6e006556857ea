// Stands in for the settings of the old product's ExchangeRulesLib.dll (CalneLia Exchange Rules 2007/2010),
// whose ExchangeRules.dat format is not known. This stand-in reads its own XML format:
//
//   <ExchangeRules>
//     <AdvancedSettings SplitMessages="false" />
//     <LogFile MaxLogCount="20" />
//     <Rules>
//       <Disclaimer Name="..." Active="true" Description="..." ContinueProcessingAfterMe="true"
//                   PureTextTemplate="disclaimer.txt" HtmlTemplate="disclaimer.htm"
//                   DontAddIfExists="false" InsertOption="Append">          (or AboveQuotedText)
//         <AcceptedSenders> filters </AcceptedSenders>
//         <AcceptedRecipients> filters </AcceptedRecipients>
//         <ExcludedSenders> filters </ExcludedSenders>
//         <ExcludedRecipients> filters </ExcludedRecipients>
//         <ContentFilter Enabled="true">
//           <Phrase SearchType="Body" RemovePhrase="false">text</Phrase>  (SearchType Body, Subject or SubjectAndBody)
//         </ContentFilter>
//       </Disclaimer>
//     </Rules>
//   </ExchangeRules>
//
// A filter is one of <SmtpAddress Addresses="a@x; *@y" />, <SmtpAddressRecipients Addresses="..." />,
// <AdUser DN="..." />, <AdGroup DN="..." />, <OrganizationalUnit DN="..." />, <InternalUser />, <ExternalUser />
// and <AdProperty AndCondition="true"><Criterion LdapName="..." DisplayName="..." Value="..."
// Comparsion="Equals" /></AdProperty> (Comparsion Equals, GreaterThan or NotLessThan).
// Template paths are taken relative to the settings file's folder. Absent attributes take their defaults.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    /// <summary>
    /// The old product's settings, loaded from ConfigFilePath.
    /// </summary>
    public class CSettings
    {
        public string ConfigFilePath { get; set; }

        public CAdvancedSettings AdvancedSettings { get; private set; } = new CAdvancedSettings();

        public CLogFileSettings LogFile { get; private set; } = new CLogFileSettings();

        public CRuleDescContainer RulesContainer { get; private set; } = new CRuleDescContainer();

        /// <summary>
        /// A missing file throws FileNotFoundException; an element or value of another format throws
        /// FormatException.
        /// </summary>
        public void Load()
        {
            XElement root = XDocument.Load(ConfigFilePath).Root;
            if (root.Name != "ExchangeRules")
            {
                throw new FormatException(string.Format("'{0}' is not an ExchangeRules settings file.", ConfigFilePath));
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(ConfigFilePath));

            AdvancedSettings.SplitMessages = Bool(root.Element("AdvancedSettings"), "SplitMessages", false);
            LogFile.MaxLogCount = (int?)Attribute(root.Element("LogFile"), "MaxLogCount") ?? 20;

            RulesContainer.Clear();
            foreach (XElement rule in Children(root.Element("Rules")))
            {
                if (rule.Name != "Disclaimer")
                {
                    throw new FormatException(string.Format("Unknown rule '{0}'.", rule.Name));
                }
                CRuleDescDisclaimer disclaimer = new CRuleDescDisclaimer();
                disclaimer.Name = (string)rule.Attribute("Name") ?? string.Empty;
                disclaimer.Active = Bool(rule, "Active", true);
                disclaimer.Description = (string)rule.Attribute("Description") ?? string.Empty;
                disclaimer.ContinueProcessingAfterMe = Bool(rule, "ContinueProcessingAfterMe", true);
                disclaimer.PureTextDisclaimerTemplatePath = TemplatePath(folder, rule, "PureTextTemplate");
                disclaimer.HtmlDisclaimerTemplatePath = TemplatePath(folder, rule, "HtmlTemplate");
                disclaimer.DontAddIfExists = Bool(rule, "DontAddIfExists", false);
                disclaimer.DisclaimerInsertOptions = Enum<EnumInsertOption>(rule, "InsertOption", EnumInsertOption.Append);
                ReadFilters(rule.Element("AcceptedSenders"), disclaimer.AcceptedSenders);
                ReadFilters(rule.Element("AcceptedRecipients"), disclaimer.AcceptedRecipients);
                ReadFilters(rule.Element("ExcludedSenders"), disclaimer.ExcludedSenders);
                ReadFilters(rule.Element("ExcludedRecipients"), disclaimer.ExcludedRecipients);

                XElement content = rule.Element("ContentFilter");
                disclaimer.ContentFilter.Enabled = Bool(content, "Enabled", false);
                foreach (XElement phrase in Children(content))
                {
                    disclaimer.ContentFilter.Add(new ContentFilter
                    {
                        Phrase = phrase.Value,
                        SearchType = Enum<ContentFilterSearchType>(phrase, "SearchType", ContentFilterSearchType.SubjectAndBody),
                        RemovePhrase = Bool(phrase, "RemovePhrase", false)
                    });
                }
                RulesContainer.Add(disclaimer);
            }
        }

        private static void ReadFilters(XElement list, CUserFiltersCollection filters)
        {
            foreach (XElement filter in Children(list))
            {
                string dn = (string)filter.Attribute("DN") ?? string.Empty;
                switch (filter.Name.LocalName)
                {
                    case "SmtpAddress":
                        filters.Add(new CUserFilterSmtpAddress { Addresses = new CAddressList((string)filter.Attribute("Addresses")) });
                        break;
                    case "SmtpAddressRecipients":
                        filters.Add(new CUserFilterSmtpAddressRecipients { Addresses = new CAddressList((string)filter.Attribute("Addresses")) });
                        break;
                    case "AdUser":
                        filters.Add(new CUserFilterAdUser { DistinguishedName = new CDistinguishedName(dn) });
                        break;
                    case "AdGroup":
                        filters.Add(new CUserFilterAdGroup { GroupDistinguishedName = new CDistinguishedName(dn) });
                        break;
                    case "OrganizationalUnit":
                        filters.Add(new CUserFilterOrganizationalUnit { DistinguishedName = new CDistinguishedName(dn) });
                        break;
                    case "InternalUser":
                        filters.Add(new CUserFilterInternalUser());
                        break;
                    case "ExternalUser":
                        filters.Add(new CUserFilterExternalUser());
                        break;
                    case "AdProperty":
                        CUserFilterAdProperty property = new CUserFilterAdProperty();
                        property.Criteria.AndCondition = Bool(filter, "AndCondition", true);
                        foreach (XElement criterion in Children(filter))
                        {
                            property.Criteria.Add(new ADPropertyCompareCriterion
                            {
                                PropertyName = new ADPropertyName { LdapName = (string)criterion.Attribute("LdapName"), DisplayName = (string)criterion.Attribute("DisplayName") },
                                PropertyValue = (string)criterion.Attribute("Value") ?? string.Empty,
                                ComparsionType = Enum<EnumComparsionType>(criterion, "Comparsion", EnumComparsionType.Equals)
                            });
                        }
                        filters.Add(property);
                        break;
                    default:
                        throw new FormatException(string.Format("Unknown user filter '{0}'.", filter.Name));
                }
            }
        }

        private static string TemplatePath(string folder, XElement rule, string name)
        {
            string path = (string)rule.Attribute(name);
            return string.IsNullOrEmpty(path) ? null : Path.Combine(folder, path);
        }

        private static XElement[] Children(XElement element)
        {
            return element == null ? new XElement[0] : element.Elements().ToArray();
        }

        private static XAttribute Attribute(XElement element, string name)
        {
            return element == null ? null : element.Attribute(name);
        }

        private static bool Bool(XElement element, string name, bool defaultValue)
        {
            return (bool?)Attribute(element, name) ?? defaultValue;
        }

        private static T Enum<T>(XElement element, string name, T defaultValue) where T : struct
        {
            XAttribute attribute = Attribute(element, name);
            T value;
            if (attribute == null)
            {
                return defaultValue;
            }
            if (!System.Enum.TryParse(attribute.Value, out value) || !System.Enum.IsDefined(typeof(T), value))
            {
                throw new FormatException(string.Format("'{0}' is not a {1}.", attribute.Value, typeof(T).Name));
            }
            return value;
        }
    }

    public class CAdvancedSettings
    {
        public bool SplitMessages { get; set; }
    }

    public class CLogFileSettings
    {
        public int MaxLogCount { get; set; }
    }
}
