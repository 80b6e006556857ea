namespace ER.Shared.Settings
{
    /// <summary>
    /// An action of a rule: its name and description for the editor and its ID.
    /// </summary>
    public interface IRuleActionDesc
    {
        string DisplayName { get; }

        CDescription Description { get; }

        string ID { get; }

        void SetNewIDAfterClone(string newID);
    }
}
