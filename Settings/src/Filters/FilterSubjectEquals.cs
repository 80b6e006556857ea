/*
 * Filter holding one subject phrase, set through the constructor or the serialized Phrase
 * property.
 */
using ER.Shared.Settings.Filters;

namespace Settings.Filters
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com")]
    public class FilterSubjectEquals : Filter
    {
        public FilterSubjectEquals()
        {
        }

        public FilterSubjectEquals(string strPhrase)
        {
            m_phrase = strPhrase;
        }

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phrase
        {
            get { return m_phrase; }
            set { m_phrase = value; }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// The phrase stays null until it is set.
        /// </summary>
        private string m_phrase = null;

        #endregion

        /// <summary>
        /// Returns true whatever Phrase holds, null or empty included; nothing here inspects the
        /// phrase.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
    }
}
