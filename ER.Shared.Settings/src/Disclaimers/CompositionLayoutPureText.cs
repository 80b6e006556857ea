/*
 * Describes the plain-text layout, which has only top and bottom sections plus placeholders. A
 * layout made with new has fresh defaults, with the top section hidden and the bottom one visible.
 */
using System.Runtime.Serialization;
using ER.Shared.Placeholders;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionLayoutPureText
    {
        [DataMember]
        public CompositionSectionTop Top
        {
            get { return m_sectionTop; }
            set { m_sectionTop = value; }
        }

        [DataMember]
        public CompositionSectionBottom Bottom
        {
            get { return m_sectionBottom; }
            set { m_sectionBottom = value; }
        }

        [DataMember]
        public PlaceholdersCollection Placeholders
        {
            get { return m_placeholders; }
            set { m_placeholders = value; }
        }

        /// <summary>
        /// Not run on deserialization, so a member missing from the data stays null.
        /// </summary>
        private CompositionSectionTop m_sectionTop = new CompositionSectionTop();

        private CompositionSectionBottom m_sectionBottom = new CompositionSectionBottom();

        private PlaceholdersCollection m_placeholders = new PlaceholdersCollection();
    }
}
