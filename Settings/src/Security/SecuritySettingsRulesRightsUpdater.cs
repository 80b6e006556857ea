using System.Collections.Generic;
using System.Linq;
using C2Common;

namespace Settings.Security
{
    public class SecuritySettingsRulesRightsUpdater
    {
        /// <summary>
        /// makes sure that there is an access rights entry for every rule (in each security role)
        /// </summary>
        /// <param name="securitySettings"></param>
        /// <param name="rules"></param>
        /// <returns>true is security settings change (access rights added or deleted)</returns>
        public bool Update(SecuritySettings securitySettings, IEnumerable<RuleDesc> rules)
        {
            Ensure.ParamNotNull(securitySettings, "securitySettings");
            Ensure.ParamNotNull(rules, "rules");
            bool bRes = false;
            foreach (var role in securitySettings.Roles)
            {
                // ToList captures the missing and stale sets before the loops below change
                // RulesRights.
                IEnumerable<RuleDesc> missingRights = rules.Where(x => null == role.AccessRights.RulesRights.Find(x.ID)).ToList();
                // Except also removes duplicate IDs, so each stale ID is deleted only once.
                var notExistentRights = role.AccessRights.RulesRights.Select(x => x.RuleId).Except(rules.Select(x => x.ID)).ToList();
                
                foreach (var rule in missingRights)
                {
                    role.AddRuleRights(rule);
                    bRes = true;
                }

                foreach(var notExistentRightID in notExistentRights)
                {
                    role.AccessRights.DeleteRuleRights(notExistentRightID);
                    bRes = true;
                }
            }
            return bRes;
        }
     }
}
