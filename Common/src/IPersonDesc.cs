namespace Common
{
    /// <summary>
    /// The sender a generated message goes out from.
    /// </summary>
    public interface ISenderDesc
    {
        string DisplayName { get; set; }

        string Address { get; set; }
    }

    /// <summary>
    /// A recipient a generated message goes to.
    /// </summary>
    public interface IRecipientDesc
    {
        string DisplayName { get; }

        string Address { get; }

        EnumRecipientType Type { get; }
    }
}
