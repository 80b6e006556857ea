/*
 * Checks how security roles become effective rights. It covers the predefined role sets of two
 * products, a checker built over a role list, rights combined across several roles, and per-rule
 * rights that override a role's defaults in either direction. The helpers pick a role from a
 * predefined list by ID and wrap roles in a checker. Each test creates its rules fresh, so a rule
 * has no rights entry unless the test adds one.
 */
using System.Linq;
using ER.Shared.Settings;
using Settings.Actions;
using Settings.Security;
using Xunit;

namespace Settings.Tests
{
    public class SecurityTests
    {
        static SecurityRole Role(SecurityRoleList roles, string strId)
        {
            // First throws if the ID is not in the list, so a wrong ID fails the test at once.
            return roles.First(r => r.ID == strId);
        }

        static SecurityRightsChecker Checker(params SecurityRole[] roles)
        {
            return new SecurityRightsChecker(new SecurityRoleList(roles));
        }

        [Fact]
        public void PredefinedRolesGrantWhatTheirNamesSay()
        {
            SecurityRoleList pro = SecurityRolesPredefined.GetPredefinedRolesPRO();
            var rule = new RuleDesc("Someone's rule", true);

            var admin = Checker(Role(pro, SecurityRolesPredefined.RoleProgramAdministratorsId));
            var backOffice = Checker(Role(pro, SecurityRolesPredefined.RoleBackOfficeManagersId));

            // The PRO set is expected to hold exactly four roles.
            Assert.Equal(4, pro.Count());
            Assert.True(admin.GetRoleRight(RoleRights.ProgramAdministrator));
            // Administrators may delete an action within any rule. Back office managers may see
            // rules but not create or edit them.
            Assert.True(admin.GetEffectiveRuleActionRight(RuleActionRights.Delete, rule, new ActionBlockMessage()));
            Assert.False(backOffice.GetRoleRight(RoleRights.CreateRules));
            Assert.True(backOffice.GetEffectiveRuleRight(RuleRights.IsVisible, rule));
            Assert.False(backOffice.GetEffectiveRuleRight(RuleRights.Edit, rule));
        }

        [Fact]
        public void TheSignatureProductsRolesAllowOnlyCompositionActions()
        {
            // Signature editors may edit an insert-signature action but not a block action, and
            // may not create even a signature action.
            var editor = Checker(Role(SecurityRolesPredefined.GetPredefinedRolesERFamily(), SecurityRolesPredefined.RoleSignaturesEditorsId));
            var rule = new RuleDesc("Signature", true);

            Assert.True(editor.GetEffectiveRuleActionRight(RuleActionRights.Edit, rule, new ActionApplyInsertSignature()));
            Assert.False(editor.GetEffectiveRuleActionRight(RuleActionRights.Edit, rule, new ActionBlockMessage()));
            Assert.False(editor.GetEffectiveRuleActionRight(RuleActionRights.Create, rule, new ActionApplyInsertSignature()));
        }

        [Fact]
        public void RightsOfSeveralRolesAddUpAndOwnRulesStayEditable()
        {
            SecurityRoleList pro = SecurityRolesPredefined.GetPredefinedRolesPRO();
            SecurityRole backOffice = Role(pro, SecurityRolesPredefined.RoleBackOfficeManagersId);
            // Clone with the role's ID gives a rule tied to that role. Back office may edit it,
            // although the test above refuses back office edits on a plain rule.
            var own = new RuleDesc("Own", true).Clone(backOffice.ID);

            Assert.True(Checker(backOffice).GetEffectiveRuleRight(RuleRights.Edit, own));
            // Adding the rules administrators role grants rule creation that back office alone
            // lacks, so the rights of several roles add up.
            Assert.True(Checker(backOffice, Role(pro, SecurityRolesPredefined.RoleRulesAdministratorsId)).GetRoleRight(RoleRights.CreateRules));
            // A checker with no role list is expected to grant everything, program administration
            // included.
            Assert.True(new SecurityRightsChecker(null).GetRoleRight(RoleRights.ProgramAdministrator));
        }

        [Fact]
        public void ARulesOwnRightsNarrowTheRolesDefaults()
        {
            SecurityRole admins = Role(SecurityRolesPredefined.GetPredefinedRolesPRO(), SecurityRolesPredefined.RoleRulesAdministratorsId);
            var rule = new RuleDesc("Locked", true);
            // AddRuleRights creates an entry for the rule. Turning CanEdit off removes edit rights
            // and action deletion, while visibility stays.
            admins.AddRuleRights(rule.ID);
            admins.AccessRights.RulesRights.Find(rule.ID).CanEdit = false;
            var checker = Checker(admins);

            Assert.False(checker.GetEffectiveRuleRight(RuleRights.Edit, rule));
            Assert.False(checker.GetEffectiveRuleActionRight(RuleActionRights.Delete, rule, new ActionBlockMessage()));
            Assert.True(checker.GetEffectiveRuleRight(RuleRights.IsVisible, rule));
        }

        [Fact]
        public void ARulesOwnRightsWidenTheRolesDefaultsInEachCheck()
        {
            SecurityRole backOffice = Role(SecurityRolesPredefined.GetPredefinedRolesPRO(), SecurityRolesPredefined.RoleBackOfficeManagersId);
            var rule = new RuleDesc("Granted", true);
            // The role's own ID is passed as the second argument. The new entry then grants edit
            // and delete for this rule, although the role's EditNewRules default stays false, and
            // both the checker and the role's own accessors see it.
            backOffice.AddRuleRights(rule.ID, backOffice.ID);

            Assert.False(backOffice.AccessRights.EditNewRules);
            Assert.True(Checker(backOffice).GetEffectiveRuleRight(RuleRights.Edit, rule));
            Assert.True(backOffice.AccessRights.GetEffectiveRightRuleEdit(rule.ID));
            Assert.True(backOffice.AccessRights.GetEffectiveRightRuleDelete(rule.ID));
        }
    }
}
