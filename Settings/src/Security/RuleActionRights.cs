namespace Settings.Security
{
    /// <remarks>Do not change the order nor delete the items</remarks>
    public enum RuleActionRights
    {        
        /// <summary>
        /// Values start at 1, so 0 never names a right.
        /// </summary>
        Create = 1,
        Edit,
        Delete,
    };
}
