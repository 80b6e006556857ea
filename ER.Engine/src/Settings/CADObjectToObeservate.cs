/*
 * Base for directory objects that are watched by SID together with their last known distinguished
 * name and email.
 */
using C2Common.AD;
using System.DirectoryServices.AccountManagement;

namespace ER.Engine.Settings
{
    internal abstract class CADObjectToObeservate
    {
        public string Sid { get; set; }
        public CDistinguishedName DN { get; set; }
        public string Email { get; set; }

        public CADObjectToObeservate(string sid, CDistinguishedName dn, string email)
        {
            Sid = sid;
            DN = dn;
            Email = email;
        }

        /// <summary>
        /// Returns a replacement holding fresh values when the directory object has changed, or
        /// null otherwise; both subclasses also return null when the lookup finds nothing.
        /// </summary>
        public abstract CADObjectToObeservate GetNewObjectIfChange(PrincipalContext context);
    }
}
