namespace Settings.Security
{    
    /// <summary>
    /// Edit rule rights
    /// </summary>
    /// <remarks>Do not change the order nor delete the items</remarks>
    public enum RuleRights
    {
        /// <summary>
        /// Edit is fixed at 2. The following members count up from it, 3 to 6.
        /// </summary>
        IsVisible = 1,
        Edit = 2,
        EditOverview,
        EditConditions,
        EditOptions,
        Delete,        
    };
}
