// Stands in for the directory-property criteria of the old product's ExchangeRulesSupport.dll (CalneLia
// Exchange Rules 2007/2010): a property, the value it is compared with and how, as the old settings file
// (see ExchangeRulesLib's CSettings) holds them.
using System.Collections.Generic;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// How a property's value is compared with the criterion's value.
    /// </summary>
    public enum EnumComparsionType
    {
        Equals,
        GreaterThan,
        NotLessThan
    }

    /// <summary>
    /// A directory property by its LDAP and display names.
    /// </summary>
    public class ADPropertyName
    {
        public string LdapName { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// A condition on one directory property.
    /// </summary>
    public class ADPropertyCompareCriterion
    {
        public ADPropertyName PropertyName { get; set; } = new ADPropertyName();

        public object PropertyValue { get; set; } = string.Empty;

        public EnumComparsionType ComparsionType { get; set; }
    }

    /// <summary>
    /// The criteria of a property filter: all must hold (AndCondition) or any one.
    /// </summary>
    public class ADPropertyCompareCriteria : List<ADPropertyCompareCriterion>
    {
        public bool AndCondition { get; set; }
    }
}
