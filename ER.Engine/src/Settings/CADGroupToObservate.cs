/*
 * Checks a watched directory group for changes by looking it up by SID and comparing its mail
 * attribute and distinguished name with the stored values. A changed group yields a new watcher
 * holding the current values, while an unchanged or missing group yields null.
 */
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using C2Common.AD;

namespace ER.Engine.Settings
{
    internal class CADGroupToObservate : CADObjectToObeservate
    {
        public CADGroupToObservate(string sid, CDistinguishedName dn, string email)
            : base(sid, dn, email)
        { }

        public override CADObjectToObeservate GetNewObjectIfChange(PrincipalContext context)
        {
            var adGroup = GroupPrincipal.FindByIdentity(context, IdentityType.Sid, this.Sid);

            // No changes, or the group is no longer found
            if (adGroup == null)
                return null;
            // If the mail property is absent or is not a string, email is null, and it then
            // compares equal only to a null stored email.
            var email = ((DirectoryEntry)adGroup.GetUnderlyingObject()).Properties["mail"].Value as string;
            if (string.Equals(this.Email, email) && this.DN.Value.Equals(adGroup.DistinguishedName))
                return null;

            return new CADGroupToObservate(this.Sid, new CDistinguishedName(adGroup.DistinguishedName), email);
        }
    }
}
