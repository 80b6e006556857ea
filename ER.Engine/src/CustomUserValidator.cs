using System;
using System.Linq;
using System.IdentityModel.Selectors;
using System.ServiceModel;
using C2Common.LogFile;
using C2Common.Patterns;
using Settings.Security;
using ER.Engine.Settings;

namespace ER.Engine
{
    public class CustomUserValidator : UserNamePasswordValidator
    {
        public override void Validate(string strUserName, string strPassword)
        {
            CEngineState.Instance.LogFile.LogInfoMessage(
                string.Format("Checking access rights for identity {0}", strUserName));
            string strDomain = null;
            int iBackSlashIndex = strUserName.IndexOf('\\');
            // Only a backslash after the first character splits the name: for dom\bob the domain
            // is 'dom' and the name 'bob', while \bob stays whole with a null domain.
            if (iBackSlashIndex > 0)
            {
                strDomain = strUserName.Substring(0, iBackSlashIndex);
                strUserName = strUserName.Substring(iBackSlashIndex + 1);
            }

            CSettingsLoaderT<SecuritySettings> loader = new CSettingsLoaderT<SecuritySettings>("RulesSecurity.xml", strDomain);
            SecuritySettings settings = loader.Load();

            if (settings == null || settings.SecurityEnabled == false)
            {
                throw new FaultException("You cannot use custom authorization method of accessing Exchange Rules services"
                    + " because Access rights are disabled.");
            }

            var users = settings.Roles.SelectMany(r => r.Members.OfType<SecurityExternalUser>()).Where(
                u => 0 == string.Compare(strUserName, u.UserName, true));

            if (users == null || users.Count() == 0)
            {
                CEngineState.Instance.LogFile.LogInfoMessage(
                    string.Format("User '{0}' not found on list of authorised users.", strUserName));
                // An unknown user and a wrong password give the client the same fault text; only
                // the log entries tell the two cases apart.
                throw new FaultException("Invalid user name or password.");
            }

            if (users.Where(u => 0 == string.Compare(strPassword, u.UserPassword, false)).FirstOrDefault() == null)
            {
                CEngineState.Instance.LogFile.LogInfoMessage(
                    string.Format("Invalid password for user '{0}'", strUserName));
                throw new FaultException("Invalid user name or password.");
            }
        }
    }
}
