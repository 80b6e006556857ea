/*
 * Answers whether a user belongs to a directory group, using a dictionary of member DNs built when
 * the group is registered. Registration searches the directory for each group DN and walks the
 * member values recursively, so members of nested groups count too. Lookups only read the
 * dictionary under a lock and take the user's DN from the address or from a users cache of its
 * own. Initialize and ShutDown empty the dictionary, after which groups must be registered again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C2Common.AD;
using C2Common.LogFile;
using Common.AD;

namespace ER.Shared.RulesProcessor.Cache
{
    public interface IAdGroupsCache
    {
        bool UserIsMemberOf(UserAddress address, string strGroupDn);

        void RegisterGroupsByDnSync(string[] groupsDns);
    }

    /// <summary>
    /// Keeps the members of the groups the rules name, nested groups expanded, so membership is
    /// answered without a directory search per message. Registered groups are read at once.
    /// </summary>
    public class AdGroupsCache : IAdGroupsCache
    {
        private readonly IC2LogFile2 m_log;
        private readonly ICacheConfig m_config;
        private readonly AdUsersCache m_users;
        /// <summary>
        /// Maps a group DN to its member DNs, both compared ignoring case; a group becomes a key
        /// only once it is registered.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> m_members = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_syncRoot = new object();

        public AdGroupsCache(IC2LogFile2 log, ICacheConfig config)
        {
            m_log = log;
            m_config = config;
            // A users cache of its own, used only to find a user's DN from the mail address.
            m_users = new AdUsersCache(log, config);
        }

        public AdGroupsCache(CacheContext context)
            : this(context.Log, context.Config)
        {
        }

        public void Initialize()
        {
            lock (m_syncRoot)
            {
                m_members.Clear();
            }
        }

        public void ShutDown()
        {
            Initialize();
        }

        /// <summary>
        /// Empty DNs are skipped, and a DN given twice is read twice with the last read winning.
        /// The directory search runs outside the lock, so membership lookups are not held up by it.
        /// When the search throws, the error is logged and the members collected before it are
        /// stored anyway.
        /// </summary>
        public void RegisterGroupsByDnSync(string[] groupsDns)
        {
            foreach (string strDn in groupsDns.Where(dn => !string.IsNullOrEmpty(dn)))
            {
                HashSet<string> members = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                try
                {
                    using (CDirectorySearcher searcher = new CDirectorySearcher(m_config.AdditionalDomains))
                    {
                        CollectMembers(searcher, strDn, members, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
                    }
                }
                catch (Exception ex)
                {
                    m_log.LogException(ex, string.Format("Failed to read the members of group {0}.", strDn));
                }
                lock (m_syncRoot)
                {
                    m_members[strDn] = members;
                }
            }
        }

        /// <summary>
        /// An unregistered group, or a user whose DN cannot be found, gives false.
        /// </summary>
        public bool UserIsMemberOf(UserAddress address, string strGroupDn)
        {
            string strUserDn = string.IsNullOrEmpty(address.DistinguishedName) ? m_users.FindUserDistinguishedName(address.SmtpAddress) : address.DistinguishedName;
            lock (m_syncRoot)
            {
                HashSet<string> members;
                if (!m_members.TryGetValue(strGroupDn, out members))
                {
                    return false;
                }
                return strUserDn != null && members.Contains(strUserDn);
            }
        }

        /// <summary>
        /// visited stops repeated and cyclic groups. Example: G1 holds U1 and G2, and G2 holds U2
        /// and G1; members becomes U1, G2 and U2, and each group is searched once. Nested group DNs
        /// count as members too, and a member that is not a group yields no search result because
        /// the filter requires objectClass=group.
        /// </summary>
        private static void CollectMembers(CDirectorySearcher searcher, string strGroupDn, HashSet<string> members, HashSet<string> visited)
        {
            if (!visited.Add(strGroupDn))
            {
                return;
            }
            foreach (CSearchResult group in searcher.Proceed(string.Format("(&(objectClass=group)(distinguishedName={0}))", CLdapFilter.Escape(strGroupDn)), new[] { "member" }))
            {
                object[] values;
                if (!group.Properties.TryGetValue("member", out values))
                {
                    continue;
                }
                foreach (string strMember in values.Select(Convert.ToString))
                {
                    members.Add(strMember);
                    CollectMembers(searcher, strMember, members, visited);
                }
            }
        }
    }
}
