/*
 * Describes the HTML layout: sections to the left, top, right and bottom, the placement of the
 * original message, embedded images and placeholders. A layout made with new starts with a fresh
 * default for each of these. The setters accept null, and DataContractSerializer does not run
 * field initializers, so a member missing from serialized data stays null after reading.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;
using ER.Shared.Placeholders;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionLayoutHtml
    {
        /// <summary>
        /// A new default Left section starts hidden, since CompositionSectionLeft's parameterless
        /// constructor sets Visible to false.
        /// </summary>
        [DataMember]
        public CompositionSectionLeft Left
        {
            get { return m_sectionLeft; }
            set { m_sectionLeft = value; }
        }

        [DataMember]
        public CompositionSectionTop Top
        {
            get { return m_sectionTop; }
            set { m_sectionTop = value; }
        }

        [DataMember]
        public CompositionSectionRight Right
        {
            get { return m_sectionRight; }
            set { m_sectionRight = value; }
        }

        [DataMember]
        public CompositionSectionBottom Bottom
        {
            get { return m_sectionBottom; }
            set { m_sectionBottom = value; }
        }

        [DataMember]
        public CompositionSectionOriginalMessage OriginalMessage
        {
            get { return m_sectionOriginalMessage; }
            set { m_sectionOriginalMessage = value; }
        }

        /// <summary>
        /// Images appear only in the HTML layout; the text and RTF layouts have no image
        /// collection.
        /// </summary>
        [DataMember]
        public CompositionImages Images
        {
            get { return m_images; }
            set { m_images = value; }
        }

        [DataMember]
        public PlaceholdersCollection Placeholders
        {
            get { return m_placeholders; }
            set { m_placeholders = value; }
        }

        /// <summary>
        /// These defaults apply only to objects built with new, not to deserialized ones.
        /// </summary>
        private CompositionSectionLeft m_sectionLeft = new CompositionSectionLeft();

        private CompositionSectionTop m_sectionTop = new CompositionSectionTop();

        private CompositionSectionRight m_sectionRight = new CompositionSectionRight();

        private CompositionSectionBottom m_sectionBottom = new CompositionSectionBottom();

        private CompositionSectionOriginalMessage m_sectionOriginalMessage = new CompositionSectionOriginalMessage();

        private CompositionImages m_images = new CompositionImages();

        private PlaceholdersCollection m_placeholders = new PlaceholdersCollection();
    }
}
