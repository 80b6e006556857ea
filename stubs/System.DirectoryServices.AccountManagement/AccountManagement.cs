// Stand-in for Active Directory's account-management API (System.DirectoryServices.AccountManagement),
// which Mono does not ship. It finds users and groups by SID in the directory of this machine's
// domain over LDAP (System.DirectoryServices) and reads the groups a user belongs to from memberOf.
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Net;
using System.Security.Principal;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine,
        Domain
    }

    public enum IdentityType
    {
        Sid
    }

    public class PrincipalOperationException : Exception
    {
        public PrincipalOperationException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The directory of this machine's DNS domain.
    /// </summary>
    public class PrincipalContext : IDisposable
    {
        internal readonly DirectoryEntry Root;

        public PrincipalContext(ContextType contextType)
        {
            string host = Dns.GetHostEntry(Dns.GetHostName()).HostName;
            string domain = host.Contains('.') ? host.Substring(host.IndexOf('.') + 1) : host;
            Root = new DirectoryEntry("LDAP://" + domain + "/" + string.Join(",", domain.Split('.').Select(dc => "DC=" + dc)));
        }

        internal SearchResult Find(string filter)
        {
            try
            {
                using (DirectorySearcher searcher = new DirectorySearcher(Root, filter))
                {
                    return searcher.FindOne();
                }
            }
            catch (Exception ex)
            {
                throw new PrincipalOperationException("The directory search failed: " + ex.Message, ex);
            }
        }

        public void Dispose()
        {
            Root.Dispose();
        }
    }

    public abstract class Principal
    {
        internal PrincipalContext Context;
        internal SearchResult Result;

        public string Name { get { return Value("name") ?? Value("cn"); } }

        public string DistinguishedName { get { return Value("distinguishedName"); } }

        public SecurityIdentifier Sid
        {
            get
            {
                ResultPropertyValueCollection values = Result.Properties["objectSid"];
                return values.Count == 0 ? null : new SecurityIdentifier((byte[])values[0], 0);
            }
        }

        public object GetUnderlyingObject()
        {
            return Result.GetDirectoryEntry();
        }

        internal string Value(string name)
        {
            ResultPropertyValueCollection values = Result.Properties[name];
            return values.Count == 0 ? null : Convert.ToString(values[0]);
        }

        internal static T Find<T>(PrincipalContext context, string objectClass, string sid) where T : Principal, new()
        {
            byte[] binary = new byte[new SecurityIdentifier(sid).BinaryLength];
            new SecurityIdentifier(sid).GetBinaryForm(binary, 0);
            SearchResult found = context.Find(string.Format("(&(objectClass={0})(objectSid={1}))", objectClass, string.Concat(binary.Select(b => "\\" + b.ToString("x2")))));
            return found == null ? null : new T { Context = context, Result = found };
        }
    }

    public class UserPrincipal : Principal
    {
        public string EmailAddress { get { return Value("mail"); } }

        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return Find<UserPrincipal>(context, "user", identityValue);
        }

        /// <summary>
        /// The groups the user belongs to, directly or through other groups.
        /// </summary>
        public PrincipalSearchResult<Principal> GetAuthorizationGroups()
        {
            List<Principal> groups = new List<Principal>();
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            Queue<SearchResult> pending = new Queue<SearchResult>(new[] { Result });
            while (pending.Count > 0)
            {
                foreach (string dn in pending.Dequeue().Properties["memberOf"].Cast<object>().Select(Convert.ToString))
                {
                    SearchResult group = seen.Add(dn) ? Context.Find(string.Format("(distinguishedName={0})", dn)) : null;
                    if (group != null)
                    {
                        groups.Add(new GroupPrincipal { Context = Context, Result = group });
                        pending.Enqueue(group);
                    }
                }
            }
            return new PrincipalSearchResult<Principal>(groups);
        }
    }

    public class GroupPrincipal : Principal
    {
        public static GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return Find<GroupPrincipal>(context, "group", identityValue);
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>, IDisposable
    {
        private readonly List<T> m_items;

        internal PrincipalSearchResult(List<T> items)
        {
            m_items = items;
        }

        public IEnumerator<T> GetEnumerator() { return m_items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return m_items.GetEnumerator(); }

        public void Dispose()
        {
        }
    }
}
