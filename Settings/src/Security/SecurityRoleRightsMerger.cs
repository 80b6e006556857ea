using System.Collections.Generic;
using C2Common;

namespace Settings.Security
{
    //
    // SecurityRRoleRightsMerger
    // Class used to merge security rights of roles into one SecurityRoleAccessRight object
    //
    public class SecurityRoleRightsMerger
    {
        //
        // Merge
        // Method prepares merged security rights of mulitple roles
        //
        public static SecurityRoleAccessRights Merge(IEnumerable<SecurityRoleAccessRights> roleRightsCollection)
        {
            // An empty collection is accepted and gives rights that are all false.
            C2Common.Ensure.ParamNotNull(roleRightsCollection, "roleRightsCollection");

            // A null indicator means the setters below never mark anything dirty.
            SecurityRoleAccessRights results = new SecurityRoleAccessRights(null);

            //first create the role...s general rights.
            //rights are merged by CONDITIONAL operator (or)
            foreach (var roleRights in roleRightsCollection)
            {
                results.AdminRights = results.AdminRights || roleRights.AdminRights;
                results.ManageAccessRights = results.ManageAccessRights || roleRights.ManageAccessRights;
                results.ManageTemplateLibrary = results.ManageTemplateLibrary || roleRights.ManageTemplateLibrary;
                results.CreateRules = results.CreateRules || roleRights.CreateRules;
                results.DeleteNewRules = results.DeleteNewRules || roleRights.DeleteNewRules;
                results.EditNewRules = results.EditNewRules || roleRights.EditNewRules;
                results.ViewNewRules = results.ViewNewRules || roleRights.ViewNewRules;

                results.EditRulesDetails.ChangeRulesConditions = results.EditRulesDetails.ChangeRulesConditions || roleRights.EditRulesDetails.ChangeRulesConditions;
                results.EditRulesDetails.ChangeRulesOptions = results.EditRulesDetails.ChangeRulesOptions || roleRights.EditRulesDetails.ChangeRulesOptions;
                results.EditRulesDetails.ManageExistingRules = results.EditRulesDetails.ManageExistingRules || roleRights.EditRulesDetails.ManageExistingRules;
                results.EditRulesDetails.RulesActionsRights.CanCreate = results.EditRulesDetails.RulesActionsRights.CanCreate || roleRights.EditRulesDetails.RulesActionsRights.CanCreate;
                results.EditRulesDetails.RulesActionsRights.CanDelete = results.EditRulesDetails.RulesActionsRights.CanDelete || roleRights.EditRulesDetails.RulesActionsRights.CanDelete;
                results.EditRulesDetails.RulesActionsRights.CanEdit = results.EditRulesDetails.RulesActionsRights.CanEdit || roleRights.EditRulesDetails.RulesActionsRights.CanEdit;
                // The allowed action types are OR-merged bit by bit, so the result is the union of
                // every role's types.
                results.EditRulesDetails.RulesActionsRights.Actions = results.EditRulesDetails.RulesActionsRights.Actions | roleRights.EditRulesDetails.RulesActionsRights.Actions;

                //Rules rights: if rule is not specified -> role doesn't set different rights.
                //Rights of rules specified by several roles are merged with <or> as well.
                SecurityRuleAccessRights ruleRights = null;

                // The first role that names a rule is copied, so later OR-merging never changes
                // the source role's own entry.
                foreach (var roleRule in roleRights.RulesRights)
                {
                    ruleRights = results.RulesRights.Find(roleRule.RuleId);
                    if (null == ruleRights)
                    {
                        //no rule in the list, push instance of current rule
                        results.RulesRights.Add(CObjectCloner<SecurityRuleAccessRights>
                            .ProceedWcf(roleRule));
                    }
                    else
                    {
                        //existing rule in the result, do or merge
                        ruleRights.IsVisible = ruleRights.IsVisible || roleRule.IsVisible;
                        // Rights are only ever widened; once one role grants CanEdit on a rule, no
                        // other role can take it back.
                        ruleRights.CanEdit = ruleRights.CanEdit || roleRule.CanEdit;
                        ruleRights.CanDelete = ruleRights.CanDelete || roleRule.CanDelete;
                    }
                }
            }

            return results;
        }
    }
}
