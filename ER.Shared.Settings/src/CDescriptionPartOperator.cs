/*
 * Leaf description part that carries a fixed string and no children.
 */
namespace ER.Shared.Settings
{
    public class CDescriptionPartOperator : IDescriptionPart
    {
        public CDescriptionPartOperator (string strValue)
        {
            m_strValue = strValue;
        }

        #region IDescriptionPart Members

        public string Value
        {
            get { return m_strValue; }
        }

        public CDescription Children
        {
            // Returning null makes CDescription's walk stop here, and the setter drops anything
            // assigned.
            get { return null; }
            set { }
        }

        #endregion

        string m_strValue;
    }
}
