namespace ER.Shared.Settings
{
    /// <summary>
    /// One part of an action's or filter's description: its text and nested parts.
    /// </summary>
    public interface IDescriptionPart
    {
        string Value { get; }

        CDescription Children { get; set; }
    }
}
