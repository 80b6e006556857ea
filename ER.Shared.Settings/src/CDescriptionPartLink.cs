namespace ER.Shared.Settings
{
    /// <summary>
    /// Text in a description that links to the object it describes, which the editor opens.
    /// </summary>
    public class CDescriptionPartLink : CDescriptionPartText
    {
        public CDescriptionPartLink(string strValue, object owner) : base(strValue)
        {
            Owner = owner;
        }

        public object Owner { get; private set; }
    }
}
