namespace ER.Shared.Settings.Filters
{
    /// <summary>
    /// Whom a user filter tests: the message's sender or its recipients.
    /// </summary>
    public enum EnumPersonType
    {
        Sender = 0,
        Recipient = 1
    }
}
