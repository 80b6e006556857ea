/*
 * Base for user filters keyed by a distinguished name, which is serialized under the member name
 * "DN".
 */
using System.Runtime.Serialization;
using C2Common.AD;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUserDistinguishedNameBased : FilterUser
    {
        /// <summary>
        /// Starts with a new empty distinguished name, so ToString works on a default instance.
        /// </summary>
        public FilterUserDistinguishedNameBased() : base()
        {
            m_dn = new CDistinguishedName();
        }

        public FilterUserDistinguishedNameBased(CDistinguishedName dn, EnumPersonType personType)
            : base(personType)
        {
            m_dn = dn;
        }

        [DataMember(Name = "DN")]
        public CDistinguishedName DistinguishedName
        {
            get { return m_dn; }
            set { m_dn = value; }
        }

        /// <summary>
        /// Gives "PersonType: dn"; a null name passed to the other constructor makes this throw.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1}", PersonType, m_dn.ToString());
        }

        private CDistinguishedName m_dn;
    }
}
