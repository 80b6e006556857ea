/*
 * Filter holding a single message type, which defaults to MessageTypeMail when the parameterless
 * constructor is used.
 */
using ER.Shared.Settings.Filters;
using Common;

namespace Settings.Filters
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com")]
    public class FilterMessageType : Filter
    {
        public FilterMessageType()
        {
        }

        public FilterMessageType(EnumMessageType type)
        {
            m_type = type;
        }

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumMessageType MessageType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// The initializer supplies the MessageTypeMail default that the parameterless constructor
        /// relies on.
        /// </summary>
        private EnumMessageType m_type = EnumMessageType.MessageTypeMail;

        #endregion

        /// <summary>
        /// Any stored message type is accepted, so this filter is always reported valid.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
    }
}
