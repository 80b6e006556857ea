/*
 * Finds directory users by primary or proxy mail address and keeps each answer, including a null
 * one, in a dictionary keyed by address ignoring case. FindUser searches with the names from
 * PropertyNamesCollection and keeps the first result. The other lookups go through FindUser, and
 * FindUserDistinguishedName reads distinguishedName from the properties it returns. LDAP filter
 * values are escaped by CLdapFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C2Common.AD;
using C2Common.LogFile;
using Common.AD;

namespace ER.Shared.RulesProcessor.Cache
{
    public interface IAdUsersCache
    {
        ADPropertiesCollection FindUser(UserAddress address);
        ADPropertiesCollection FindUser(string strSmtpAddress);

        string FindUserDistinguishedName(string strSmtpAddress);

        ADPropertyNamesCollection PropertyNamesCollection { get; }
    }

    /// <summary>
    /// Looks users up in the directory by mail address (primary or proxy) and keeps what it found,
    /// or that it found nothing, so each address is searched once.
    /// </summary>
    public class AdUsersCache : IAdUsersCache
    {
        private readonly IC2LogFile2 m_log;
        private readonly ICacheConfig m_config;
        private readonly Dictionary<string, ADPropertiesCollection> m_users = new Dictionary<string, ADPropertiesCollection>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_syncRoot = new object();

        public AdUsersCache(IC2LogFile2 log, ICacheConfig config)
        {
            m_log = log;
            m_config = config;
            PropertyNamesCollection = new ADPropertyNamesCollection();
        }

        public AdUsersCache(CacheContext context)
            : this(context.Log, context.Config)
        {
        }

        public ADPropertyNamesCollection PropertyNamesCollection { get; private set; }

        public ADPropertiesCollection FindUser(UserAddress address)
        {
            return address == null ? null : FindUser(address.SmtpAddress);
        }

        public string FindUserDistinguishedName(string strSmtpAddress)
        {
            ADPropertiesCollection user = FindUser(strSmtpAddress);
            return user == null ? null : user.GetValue("distinguishedName");
        }

        public ADPropertiesCollection FindUser(string strSmtpAddress)
        {
            if (string.IsNullOrEmpty(strSmtpAddress))
            {
                return null;
            }
            // The lock is held during the directory search, so concurrent lookups wait for it.
            lock (m_syncRoot)
            {
                ADPropertiesCollection user;
                // Also succeeds for an address cached as not found, whose null is returned without
                // another search.
                if (m_users.TryGetValue(strSmtpAddress, out user))
                {
                    return user;
                }
                try
                {
                    string strValue = CLdapFilter.Escape(strSmtpAddress);
                    using (CDirectorySearcher searcher = new CDirectorySearcher(m_config.AdditionalDomains))
                    {
                        // Matches the mail attribute or a proxy address written with the smtp:
                        // prefix; when several users match, only the first is kept.
                        CSearchResult found = searcher.Proceed(string.Format("(&(objectClass=user)(|(mail={0})(proxyAddresses=smtp:{0})))", strValue), PropertyNamesCollection.Names.ToArray()).FirstOrDefault();
                        user = found == null ? null : new ADPropertiesCollection(found.Properties);
                    }
                }
                catch (Exception ex)
                {
                    m_log.LogException(ex, string.Format("Failed to find the user {0} in the directory.", strSmtpAddress));
                    // A failed search is not cached, so the address is searched again on its next
                    // lookup.
                    return null;
                }
                m_users[strSmtpAddress] = user;
                return user;
            }
        }
    }

    /// <summary>
    /// Escapes a value for an LDAP filter (RFC 4515).
    /// </summary>
    internal static class CLdapFilter
    {
        public static string Escape(string strValue)
        {
            // Each backslash, asterisk, parenthesis and NUL becomes a backslash followed by its
            // two hex digits; for example, a*(b) becomes a\2a\28b\29.
            return string.Concat(strValue.Select(c => "\\*()\0".IndexOf(c) >= 0 ? "\\" + ((int)c).ToString("x2") : c.ToString()));
        }
    }
}
