/*
 * Says whether the original message area stretches left or right. Unlike the sections, it has no
 * content, visibility or options.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionSectionOriginalMessage
    {
        public CompositionSectionOriginalMessage()
        {
        }

        public CompositionSectionOriginalMessage(bool bExpandLeft, bool bExpandRight)
        {
            m_bExpandLeft = bExpandLeft;
            m_bExpandRight = bExpandRight;
        }

        #region public properties

        [DataMember]
        public bool ExpandLeft
        {
            get { return m_bExpandLeft; }
            set { m_bExpandLeft = value; }
        }

        [DataMember]
        public bool ExpandRight
        {
            get { return m_bExpandRight; }
            set { m_bExpandRight = value; }
        }

        #endregion

        /// <summary>
        /// Both flags start false, and an object made with new keeps that until they are set.
        /// </summary>
        private bool m_bExpandLeft = false;

        private bool m_bExpandRight = false;
    }
}
