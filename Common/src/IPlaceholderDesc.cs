namespace Common
{
    /// <summary>
    /// A placeholder in a template: its tag in the text, the formats it can appear in, a copy.
    /// </summary>
    public interface IPlaceholderDesc
    {
        int ID { get; set; }

        string Tag { get; }

        string DisplayName { get; }

        bool IsComplex { get; }

        bool ExistInFormat(EnumMailFormat format);

        IPlaceholderDesc Clone();
    }
}
