/*
 * Works out which configured tenant the sender and each recipient of a message belong to, by
 * matching their directory entry against each tenant's LDAP property rule. All lookups happen in
 * the constructor and are cached, so the getters only read results. When the advanced settings
 * define no tenants, nothing is looked up and every getter returns null.
 */
using System;
using System.Collections.Generic;
using ER.Engine.MessageModel;
using Common;
using Common.AD;
using C2Common.AD;
using C2Common.Patterns;
namespace ER.Engine.Processor
{
    class CTenantCalculator
    {
        
        /// <summary>
        /// Takes the tenants of the advanced settings and finds the sender's tenant and each
        /// recipient's.
        /// </summary>
        public CTenantCalculator(CMessage message)
        {
            m_tenants = CSingletonT<CEngineState>.Instance.AdvancedSettings.Tenants;
            if (!TenantsEnabled)
                return;

            m_strSenderTenant = CheckPerson(message.Sender);
            foreach (IEmailPerson recipient in message.Recipients)
                m_recipientsTenants[recipient] = CheckPerson(recipient);
        }

        global::Settings.Advanced.TenantsCollection m_tenants;
        string m_strSenderTenant;
        /// <summary>
        /// Keyed by the recipient objects, so a lookup in GetTenantForUser needs the same instance
        /// or one equal to it.
        /// </summary>
        Dictionary<IEmailPerson, string> m_recipientsTenants = new Dictionary<IEmailPerson, string>();

        public bool TenantsEnabled
        {
            get
            {
                return null != m_tenants && m_tenants.Count > 0;
            }
        }


        public string SenderTenant
        {
            get
            {
                if (!TenantsEnabled)
                    return null;

                return m_strSenderTenant;
            }
        }


        public string GetTenantForUser(IEmailPerson user)
        {
            if (!TenantsEnabled)
                return null;

            // A non-empty sender tenant is returned for any user, recipient or not; the
            // per-recipient map is only consulted when the sender has none.
            if (!String.IsNullOrEmpty(m_strSenderTenant))
                return m_strSenderTenant;

            string strTenant = null;
            // A user who is not among the recipients leaves strTenant null.
            m_recipientsTenants.TryGetValue(user, out strTenant);
            return strTenant;
        }

        protected string CheckPerson(IEmailPerson user)
        {
            UserAddress useraddr = user.Address;
            if (null == useraddr)
                return null;

            string strDistinguishedName = useraddr.DistinguishedName;
            // If the address has no DN, the users cache is searched by SMTP address; if neither
            // gives a DN, there is no tenant.
            if (String.IsNullOrEmpty(strDistinguishedName))
                strDistinguishedName = CSingletonT<CEngineState>.Instance.CacheUsers.FindUserDistinguishedName(useraddr.SmtpAddress);

            if (String.IsNullOrEmpty(strDistinguishedName))
                return null;

            using (var dirEntry = new CDirectoryEntry("LDAP://" + strDistinguishedName))
            {
                // Tenants are tested in collection order and the first match wins; if tenants A
                // and B both match, A is returned.
                foreach (var tenant in m_tenants)
                {
                    ADPropertyCompareCriterion crit = new ADPropertyCompareCriterion(new ADPropertyName(tenant.LdapPropertyName, tenant.LdapPropertyName), new ADValueString(tenant.PropertyValue), tenant.ComparisonType);
                    IADValue val = dirEntry.GetPropertyValueEx(tenant.LdapPropertyName);
                    // A missing property value never matches.
                    if (null != val && ADValuesComparator.Compare(val, crit))
                        return tenant.Name;
                }
            }

            return null;
        }
        
    }
}
