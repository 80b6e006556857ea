// Stands in for the user filters of the old product's ExchangeRulesLib.dll (CalneLia Exchange Rules
// 2007/2010): a person matches a list when any one of its filters holds.
using System;
using System.Collections.Generic;
using System.Linq;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    public interface IUserFilter
    {
    }

    public class CUserFiltersCollection : List<IUserFilter>
    {
    }

    /// <summary>
    /// A directory object's distinguished name.
    /// </summary>
    public class CDistinguishedName
    {
        private readonly string m_dn;

        public CDistinguishedName(string dn)
        {
            m_dn = dn ?? string.Empty;
        }

        public string Value()
        {
            return m_dn;
        }
    }

    /// <summary>
    /// SMTP address patterns (* a wildcard), written out joined by "; ".
    /// </summary>
    public class CAddressList : List<string>
    {
        public CAddressList(string addresses)
        {
            AddRange((addresses ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0));
        }

        public override string ToString()
        {
            return string.Join("; ", this);
        }
    }

    public class CUserFilterAdGroup : IUserFilter
    {
        public CDistinguishedName GroupDistinguishedName { get; set; }
    }

    public class CUserFilterAdUser : IUserFilter
    {
        public CDistinguishedName DistinguishedName { get; set; }
    }

    public class CUserFilterOrganizationalUnit : IUserFilter
    {
        public CDistinguishedName DistinguishedName { get; set; }
    }

    public class CUserFilterAdProperty : IUserFilter
    {
        public ADPropertyCompareCriteria Criteria { get; } = new ADPropertyCompareCriteria();
    }

    public class CUserFilterInternalUser : IUserFilter
    {
    }

    public class CUserFilterExternalUser : IUserFilter
    {
    }

    /// <summary>
    /// A person whose address matches one of the patterns.
    /// </summary>
    public class CUserFilterSmtpAddress : IUserFilter
    {
        public CAddressList Addresses { get; set; }
    }

    /// <summary>
    /// The address filter as the recipients' lists hold it.
    /// </summary>
    public class CUserFilterSmtpAddressRecipients : CUserFilterSmtpAddress
    {
    }
}
