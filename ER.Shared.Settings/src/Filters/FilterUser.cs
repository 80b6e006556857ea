/*
 * Base for user filters, carrying the person type each one applies to. IsValid is always true, and
 * no subclass shown here overrides it.
 */
using System.Runtime.Serialization;
using C2Common.AD;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUser : Filter
    {
        public FilterUser() { }

        public FilterUser(EnumPersonType personType)
        {
            m_personType = personType;
        }

        [DataMember]
        public EnumPersonType PersonType
        {
            get { return m_personType; }
            set { m_personType = value; }
        }

        /// <summary>
        /// Left at the enum's zero value when the parameterless constructor is used.
        /// </summary>
        private EnumPersonType m_personType;

        public override bool IsValid()
        {
            return true;
        }
    }
}
