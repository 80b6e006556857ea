/*
 * Watches a directory user by SID. It looks the user up and returns a new watcher with the current
 * distinguished name and email address when either one differs from the stored values; it returns
 * null when nothing has changed or the user is gone.
 */
using System.DirectoryServices.AccountManagement;
using System.Net.Mail;
using C2Common.AD;

namespace ER.Engine.Settings
{
    internal class CADUserToObservate : CADObjectToObeservate
    {
        public CADUserToObservate(string sid, CDistinguishedName dn, string email)
            : base(sid, dn, email)
        { }

        public override CADObjectToObeservate GetNewObjectIfChange(PrincipalContext context)
        {
            var adUser = UserPrincipal.FindByIdentity(context, IdentityType.Sid, this.Sid);

            // No changes, or the user is no longer found
            if (adUser == null || (string.Equals(this.Email, adUser.EmailAddress) && this.DN.Value.Equals(adUser.DistinguishedName)))
                return null;

            return new CADUserToObservate(this.Sid, new CDistinguishedName(adUser.DistinguishedName), adUser.EmailAddress);
        }
    }
}
