using System;
using System.Linq;
using Novell.Directory.Ldap;

namespace C2Common.AD
{
    /// <summary>
    /// Reads one attribute of a directory object straight over LDAP (Novell.Directory.Ldap, which
    /// Mono's System.DirectoryServices runs on), for what that provider doesn't hand over: it turns
    /// every value into UTF-8 text, spoiling binary ones (objectSid, objectGUID), and reads an entry's
    /// operational attributes (distinguishedName, memberOf) only when a search asks for them.
    /// </summary>
    internal static class CLdapReader
    {
        /// <summary>
        /// The attribute's values, as byte arrays or strings; none when the object lacks it.
        /// </summary>
        public static object[] Read(string strPath, string strAttribute, bool bBinary)
        {
            LdapUrl url = new LdapUrl(CAdsPath.Resolve(strPath));
            LdapConnection connection = new LdapConnection();
            try
            {
                connection.Connect(url.Host, url.Port);
                connection.Bind(null, null);
                LdapAttribute attribute = connection.Read(url.getDN() ?? string.Empty, new[] { strAttribute }).getAttribute(strAttribute);
                if (attribute == null)
                {
                    return new object[0];
                }
                return bBinary ? attribute.ByteValueArray.Select(value => (object)Array.ConvertAll(value, b => (byte)b)).ToArray() : attribute.StringValueArray;
            }
            finally
            {
                connection.Disconnect();
            }
        }
    }
}
