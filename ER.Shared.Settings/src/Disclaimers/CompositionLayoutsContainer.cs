/*
 * Groups the three per-format layouts, plain text, RTF and HTML, into one serializable object.
 */
using System.Runtime.Serialization;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionLayoutsContainer
    {
        /// <summary>
        /// Leaves each layout at the fresh default its field initializer creates.
        /// </summary>
        public CompositionLayoutsContainer()
        { }

        /// <summary>
        /// Stores the given layouts as they are, so a null argument leaves that format null. No
        /// copies are made, so the caller's objects are shared.
        /// </summary>
        public CompositionLayoutsContainer(CompositionLayoutPureText layoutPureText,
            CompositionLayoutRtf layoutRtf, CompositionLayoutHtml layoutHtml)
        {
            m_layoutPureText = layoutPureText;
            m_layoutRtf = layoutRtf;
            m_layoutHtml = layoutHtml;
        }

        [DataMember]
        public CompositionLayoutPureText PureText
        {
            get { return m_layoutPureText; }
            set { m_layoutPureText = value; }
        }

        [DataMember]
        public CompositionLayoutRtf Rtf
        {
            get { return m_layoutRtf; }
            set { m_layoutRtf = value; }
        }

        [DataMember]
        public CompositionLayoutHtml Html
        {
            get { return m_layoutHtml; }
            set { m_layoutHtml = value; }
        }

        private CompositionLayoutPureText m_layoutPureText = new CompositionLayoutPureText();

        private CompositionLayoutRtf m_layoutRtf = new CompositionLayoutRtf();

        private CompositionLayoutHtml m_layoutHtml = new CompositionLayoutHtml();
    }
}
