/*
 * Answers permission questions for the current user from the security roles they belong to. The
 * constructor merges the roles' access rights by logical OR into one EffectiveRoleRights object.
 * When the role list is null, security is treated as disabled and every check returns true.
 * GetRoleRight maps program-wide rights onto fields of the merged object. GetEffectiveRuleRight
 * weighs the rule's entry in the merged per-rule list against whether one of the user's roles
 * created the rule. GetEffectiveRuleActionRight first requires the action's type to be allowed,
 * then combines the global action rights with the rule entry's CanEdit.
 */
using System;
using Settings.Properties;
using System.Linq;
using ER.Shared.Settings;

namespace Settings.Security
{
    //
    // Class SecurityRightsChecker
    //
    public class SecurityRightsChecker
    {
        public SecurityRoleList RolesUserBelongsTo { get; private set; }

        public bool SecurityDisabled
        {
            // Null, not an empty list, is what disables security. An empty list enables it, with
            // merged rights whose top-level flags all start and stay false.
            get { return null == RolesUserBelongsTo; }
        }

        /// <summary>
        /// Never null after construction: it holds either the all-granting set or the merged
        /// result.
        /// </summary>
        public SecurityRoleAccessRights EffectiveRoleRights { get; private set; }

        //--------------------------------------------------------------------
        class SecurityRoleAccessRightsAll : SecurityRoleAccessRights
        {
            /// <summary>
            /// Grants every flag, including all action types, so EffectiveRoleRights has content
            /// even when security is disabled. Its dirty indicator is null, so the setters mark
            /// nothing.
            /// </summary>
            public SecurityRoleAccessRightsAll()
            {
                AdminRights = true;
                CreateRules = true;
                DeleteNewRules = true;
                EditNewRules = true;
                ManageAccessRights = true;
                ManageTemplateLibrary = true;
                ViewNewRules = true;
                this.EditRulesDetails.ChangeRulesConditions = true;
                this.EditRulesDetails.ChangeRulesOptions = true;
                this.EditRulesDetails.ManageExistingRules = true;
                this.EditRulesDetails.RulesActionsRights.Actions = RuleActions.All;
                this.EditRulesDetails.RulesActionsRights.CanCreate = true;
                this.EditRulesDetails.RulesActionsRights.CanDelete = true;
                this.EditRulesDetails.RulesActionsRights.CanEdit = true;
            }
        }

        //--------------------------------------------------------------------
        public SecurityRightsChecker(SecurityRoleList userRoles)
        {
            RolesUserBelongsTo = userRoles;

            //if security is disabled (null) -> grant all
            EffectiveRoleRights = new SecurityRoleAccessRightsAll();

            if (null != RolesUserBelongsTo )
            {
                // Example: if one role has CreateRules true and another false, the merged
                // CreateRules is true. Per-rule entries sharing a rule ID are OR-merged the same
                // way.
                EffectiveRoleRights = SecurityRoleRightsMerger.Merge(
                    RolesUserBelongsTo.Select(x => x.AccessRights));
            }
        }

        //--------------------------------------------------------------------
        public bool GetRoleRight(RoleRights right)
        {
            if (SecurityDisabled)
                return true;

            // Any value not listed below throws NotSupportedException rather than returning false.
            switch (right)
            {
                case RoleRights.ProgramAdministrator:
                    return EffectiveRoleRights.AdminRights;
                case RoleRights.AccessRightsManager:
                    return EffectiveRoleRights.ManageAccessRights;
                case RoleRights.TemplateLibraryManager:
                    return EffectiveRoleRights.ManageTemplateLibrary;
                case RoleRights.CreateRules:
                    return EffectiveRoleRights.CreateRules;
                case RoleRights.ExistingRulesManager:
                    return EffectiveRoleRights.EditRulesDetails.ManageExistingRules;
                case RoleRights.EditRuleConditions:
                    return EffectiveRoleRights.EditRulesDetails.ChangeRulesConditions;
                case RoleRights.CreateRuleActions:
                    return EffectiveRoleRights.EditRulesDetails.RulesActionsRights.CanCreate;
                case RoleRights.EditRuleActions:
                    return EffectiveRoleRights.EditRulesDetails.RulesActionsRights.CanEdit;
                case RoleRights.DeleteRuleActions:
                    return EffectiveRoleRights.EditRulesDetails.RulesActionsRights.CanDelete;
                case RoleRights.EditRuleOptions:
                    return EffectiveRoleRights.EditRulesDetails.ChangeRulesOptions;
                default:
                    throw new NotSupportedException(string.Format(
                        "Failed to check role perrmission. Unknown role right \"{0}\"",
                        right.ToString()));
            }
        }

        //--------------------------------------------------------------------
        public bool GetEffectiveRuleRight(RuleRights right, RuleDesc rule)
        {
            //if security is disabled (null) -> grant all
            if (SecurityDisabled)
                return true;

            //check if rule was created by one of roles that user belongs to
            //note: current implementation ignores the security settings that
            //      Admin could have set in the rule properties
            //      It might cause locking out user from his/her own rule
            bool isUsersRule = false;
            // A null or empty CreatorRoleId means no role owns the rule. Otherwise ownership needs
            // an exact, case-sensitive match with the ID of one of the user's roles.
            if (!string.IsNullOrEmpty(rule.CreatorRoleId))
            {
                //get all user role ids
                if( RolesUserBelongsTo.Select(x=>x.ID).Contains(rule.CreatorRoleId))
                    isUsersRule = true;
            }

            // Null when none of the user's roles defined an entry for this rule; the switch then
            // falls back to ownership or the role-wide defaults.
            var ruleRoleRights = EffectiveRoleRights.RulesRights.Find(rule.ID);

            switch (right)
            {
                // When an entry exists it decides alone and ownership is ignored. For example, an
                // owned rule whose merged entry has IsVisible false is hidden.
                case RuleRights.IsVisible:

                    //if rather then condition, consider inverted expression
                    if (null == ruleRoleRights)
                        //be sure to return here, doesn't work with || to avoid return in last statement
                        return isUsersRule || EffectiveRoleRights.ViewNewRules;
                    else
                        return ruleRoleRights.IsVisible;

                case RuleRights.Edit:
                    if (null == ruleRoleRights)
                        return isUsersRule || EffectiveRoleRights.EditNewRules;
                    else
                        return ruleRoleRights.CanEdit;

                case RuleRights.Delete:
                    if (null == ruleRoleRights)
                        return isUsersRule || EffectiveRoleRights.DeleteNewRules;
                    else
                        return ruleRoleRights.CanDelete;

                // Section rights use the matching role-wide right. With an entry, both that right
                // and the entry's CanEdit must hold, and ownership no longer grants access.
                // GetRoleRight cannot short-circuit here because the disabled case has already
                // returned.
                case RuleRights.EditOverview:
                    if (null == ruleRoleRights)
                        return isUsersRule || GetRoleRight(RoleRights.ExistingRulesManager);
                    else
                        return GetRoleRight(RoleRights.ExistingRulesManager) && ruleRoleRights.CanEdit;

                case RuleRights.EditConditions:
                    if (null == ruleRoleRights)
                        return isUsersRule || GetRoleRight(RoleRights.EditRuleConditions);
                    else
                        return GetRoleRight(RoleRights.EditRuleConditions) && ruleRoleRights.CanEdit;

                case RuleRights.EditOptions:
                    if (null == ruleRoleRights)
                        return isUsersRule || GetRoleRight(RoleRights.EditRuleOptions);
                    else
                        return GetRoleRight(RoleRights.EditRuleOptions) && ruleRoleRights.CanEdit;

                // Unknown values throw, as in GetRoleRight.
                default:
                    throw new NotSupportedException(string.Format(
                        "Failed to check role perrmission. Unknown rule right \"{0}\"",
                        right.ToString()));
            }
        }

        //--------------------------------------------------------------------
        public bool GetEffectiveRuleActionRight(RuleActionRights right, RuleDesc rule, IRuleActionDesc action)
        {
            //if security is disabled (null) -> grant all
            if (SecurityDisabled)
                return true;

            //first check rights that apply to all rules
            if (!HasPermissionToRuleAction(EffectiveRoleRights.EditRulesDetails.RulesActionsRights, action))
                return false;

            //Check specific rule permissions
            var ruleRoleRights = EffectiveRoleRights.RulesRights.Find(rule.ID);

            // By this point the action's type has passed the mask test and the rule entry has been
            // looked up. Ownership of the rule plays no part in these action rights.
            switch (right)
            {
                //Grant create permissons only if CanEdit
                //and global CanCreate permission
                case RuleActionRights.Create:

                    // Example: CanCreate true with no entry gives true; with an entry whose
                    // CanEdit is false, it gives false.
                    var createUnconditionaly = EffectiveRoleRights.EditRulesDetails.RulesActionsRights.CanCreate;

                    if (null != ruleRoleRights)
                        createUnconditionaly = createUnconditionaly && ruleRoleRights.CanEdit;

                    return createUnconditionaly;

                case RuleActionRights.Edit:

                    var editionUnconditionaly = EffectiveRoleRights.EditRulesDetails.RulesActionsRights.CanEdit;

                    if (null != ruleRoleRights)
                        editionUnconditionaly = editionUnconditionaly && ruleRoleRights.CanEdit;

                    return editionUnconditionaly;

                case RuleActionRights.Delete:

                    // Deleting an action is gated by the entry's CanEdit together with the global
                    // CanDelete.
                    var deletionUnconditionaly = EffectiveRoleRights.EditRulesDetails.RulesActionsRights.CanDelete;

                    if (null != ruleRoleRights)
                        deletionUnconditionaly = deletionUnconditionaly && ruleRoleRights.CanEdit;

                    return deletionUnconditionaly;

                default:
                    throw new NotSupportedException(string.Format(
                        "Failed to check role perrmission. Unknown rule right \"{0}\"",
                        right.ToString()));
            }
        }

        //--------------------------------------------------------------------
        private bool HasPermissionToRuleAction(SecurityRulesActionsAccessRights actionRights, IRuleActionDesc action)
        {
            // Maps the action object onto its RuleActions value, which the mask test below needs.
            var actionType = ActionTypeResolver.Resolve(action);

            // True only when every bit of actionType is present in Actions. With Actions holding
            // bits 1 and 4, a type of 4 passes, while a type of 2 gives 0 and fails.
            return (actionRights.Actions & actionType) == actionType;
        }
    }
}
