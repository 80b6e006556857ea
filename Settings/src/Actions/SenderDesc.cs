/*
 * Data-contract pair of a display name and an address that implements Common.ISenderDesc. The
 * constructor sets both values, and both are exposed as read-write serialized members.
 */
using System.Runtime.Serialization;

namespace Settings.Actions
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SenderDesc : Common.ISenderDesc
    {
        private string m_strDisplayName;
        private string m_strAddress;

        /// <summary>
        /// Stores both arguments as given, with no null or format check.
        /// </summary>
        public SenderDesc(string strDisplayName, string strAddress)
        {
            m_strDisplayName = strDisplayName;
            m_strAddress = strAddress;
        }

        [DataMember]
        public string DisplayName
        {
            get { return m_strDisplayName; }
            set { m_strDisplayName = value; }
        }
       
        [DataMember]
        public string Address
        {
            get { return m_strAddress; }
            set { m_strAddress = value; }
        }
    }
}
