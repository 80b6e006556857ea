/*
 * Filter holding one subject pattern string, set through the constructor or the serialized Pattern
 * property.
 */
using ER.Shared.Settings.Filters;

namespace Settings.Filters
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com")]
    public class FilterSubjectRegex : Filter
    {
        public FilterSubjectRegex()
        {

        }

        public FilterSubjectRegex(string strPattern)
        {
            m_pattern = strPattern;
        }

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pattern
        {
            get { return m_pattern; }
            set { m_pattern = value; }
        }

        #endregion

        #region Protected Members
        /// <summary>
        /// The pattern stays null until it is set.
        /// </summary>
        private string m_pattern = null;

        #endregion

        /// <summary>
        /// Returns true for any Pattern, null included; the string is never parsed or compiled
        /// here.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
    }
}
