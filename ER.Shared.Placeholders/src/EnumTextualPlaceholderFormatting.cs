namespace ER.Shared.Placeholders
{
    /// <summary>
    /// How the text a placeholder stands for is cased when it is inserted.
    /// </summary>
    public enum EnumTextualPlaceholderFormatting
    {
        None,
        UpperCase,
        LowerCase
    }
}
