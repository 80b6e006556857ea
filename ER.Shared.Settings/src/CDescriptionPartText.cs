namespace ER.Shared.Settings
{
    /// <summary>
    /// Plain text in a description.
    /// </summary>
    public class CDescriptionPartText : IDescriptionPart
    {
        public CDescriptionPartText(string strValue)
        {
            Value = strValue;
        }

        public string Value { get; private set; }

        public CDescription Children { get; set; }
    }
}
