// Stand-in for Active Directory's account-management API (System.DirectoryServices.AccountManagement),
// which Mono does not ship. It finds users and groups by SID in the directory of this machine's
// domain over LDAP (C2Common.AD's searcher, which finds the domain controller and reads binary
// SIDs) and reads the groups a user belongs to, nested ones too, from memberOf.
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;
using C2Common.AD;

namespace System.DirectoryServices.AccountManagement
{
    /// <summary>
    /// Each lookup runs one LDAP search through the context's searcher and turns any failure into
    /// PrincipalOperationException; a user's groups are walked breadth-first over memberOf, and
    /// each distinguished name is searched once.
    /// </summary>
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
    /// The directory of this machine's domain.
    /// </summary>
    public class PrincipalContext : IDisposable
    {
        private static readonly string[] s_properties = { "distinguishedName", "name", "cn", "mail", "objectSid", "memberOf" };
        private readonly CDirectorySearcher m_searcher = new CDirectorySearcher(null);

        /// <summary>
        /// The context type is ignored in this stub: Machine still searches the domain directory,
        /// whereas the real class then uses the local machine's account store.
        /// </summary>
        public PrincipalContext(ContextType contextType)
        {
        }

        internal CSearchResult Find(string filter)
        {
            try
            {
                // The first match is taken, where the real FindByIdentity throws
                // MultipleMatchesException when several objects match.
                return m_searcher.Proceed(filter, s_properties).FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw new PrincipalOperationException("The directory search failed: " + ex.Message, ex);
            }
        }

        public void Dispose()
        {
            m_searcher.Dispose();
        }
    }

    public abstract class Principal
    {
        internal PrincipalContext Context;
        internal CSearchResult Result;

        public string Name { get { return Value("name") ?? Value("cn"); } }

        public string DistinguishedName { get { return Value("distinguishedName"); } }

        public SecurityIdentifier Sid
        {
            get
            {
                byte[] sid = Result.GetPropertyValue<byte[]>(EnumLdapPropertyNames.objectSid);
                return sid == null ? null : new SecurityIdentifier(sid, 0);
            }
        }

        public object GetUnderlyingObject()
        {
            return new DirectoryEntry(Result.Path);
        }

        internal string Value(string name)
        {
            object[] values;
            return Result.Properties.TryGetValue(name, out values) && values.Length > 0 ? Convert.ToString(values[0]) : null;
        }

        internal IEnumerable<string> Values(string name)
        {
            object[] values;
            return Result.Properties.TryGetValue(name, out values) ? values.Select(Convert.ToString) : Enumerable.Empty<string>();
        }

        internal static T Find<T>(PrincipalContext context, string objectClass, string sid) where T : Principal, new()
        {
            SecurityIdentifier identifier = new SecurityIdentifier(sid);
            byte[] binary = new byte[identifier.BinaryLength];
            identifier.GetBinaryForm(binary, 0);
            CSearchResult found = context.Find(string.Format("(&(objectClass={0})(objectSid={1}))", objectClass, string.Concat(binary.Select(b => "\\" + b.ToString("x2")))));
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
            Queue<Principal> pending = new Queue<Principal>(new[] { this });
            while (pending.Count > 0)
            {
                // memberOf leaves out the user's primary group, which the real method includes,
                // and lists distribution groups, which the real method leaves out.
                foreach (string dn in pending.Dequeue().Values("memberOf").Where(seen.Add))
                {
                    CSearchResult group = Context.Find(string.Format("(&(objectClass=group)(distinguishedName={0}))", EscapeFilterValue(dn)));
                    if (group != null)
                    {
                        GroupPrincipal principal = new GroupPrincipal { Context = Context, Result = group };
                        groups.Add(principal);
                        pending.Enqueue(principal);
                    }
                }
            }
            return new PrincipalSearchResult<Principal>(groups);
        }

        private static string EscapeFilterValue(string value)
        {
            return string.Concat(value.Select(c => "\\*()\0".IndexOf(c) >= 0 ? "\\" + ((int)c).ToString("x2") : c.ToString()));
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
