namespace Settings.Security
{ 
    /// <remarks>Do not change the order nor delete the items</remarks>
    public enum RoleRights
    {
        /// <summary>
        /// Values start at 1, so 0 never names a right.
        /// </summary>
        ProgramAdministrator = 1,
        AccessRightsManager,
        TemplateLibraryManager,
        CreateRules,
        ExistingRulesManager,
        EditRuleConditions,
        EditRuleActions,
        CreateRuleActions,
        DeleteRuleActions,
        EditRuleOptions
    };
}
