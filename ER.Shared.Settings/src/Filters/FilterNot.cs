/*
 * Wraps one filter to negate it. It is valid only when that filter is present and valid.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterNot : Filter        
    {
        public FilterNot(Filter filter)
        {
            m_filter = filter;
        }

        [DataMember]
        public Filter Filter
        {
            get { return m_filter; }
            set { m_filter = value; }
        }

        /// <summary>
        /// Prefixes the inner filter's text with "!". A null inner filter throws here.
        /// </summary>
        public override string ToString()
        {
            return string.Format("!{0}", m_filter.ToString());
        }

        public override bool IsValid()
        {
            return m_filter != null && m_filter.IsValid();
        }

        private Filter m_filter;
    }
}
