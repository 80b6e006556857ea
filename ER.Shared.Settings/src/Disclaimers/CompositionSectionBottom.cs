/*
 * Section that sits below the body and can stretch to the left or right. It also says whether it
 * goes after the replied-to message.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionSectionBottom : CompositionSectionBase
    {
        /// <summary>
        /// Stays visible by default and keeps AfterReplyMessage true, unlike the Top, Left and
        /// Right sections, which start hidden.
        /// </summary>
        public CompositionSectionBottom()
        {}

        public CompositionSectionBottom(bool bVisible, string strContent, CompositionSectionOptions options, bool bExpandLeft, bool bExpandRight, bool bAfterReplyMessage)
            : base(bVisible, strContent, options)
        {
            m_bExpandLeft = bExpandLeft;
            m_bExpandRight = bExpandRight;
            m_bAfterReplyMessage = bAfterReplyMessage;
        }

        #region public properties
        
        [DataMember]
        public bool ExpandRight
        {
            get { return m_bExpandRight; }
            set { m_bExpandRight = value; }
        }

        [DataMember]
        public bool ExpandLeft
        {
            get { return m_bExpandLeft; }
            set { m_bExpandLeft = value; }
        }

        [DataMember]
        public bool AfterReplyMessage
        {
            get { return m_bAfterReplyMessage; }
            set { m_bAfterReplyMessage = value; }
        }
        
        public override string DisplayName
        {
            get { return "Bottom"; }
        }
        #endregion

        private bool m_bExpandLeft = false;

        private bool m_bExpandRight = false;

        /// <summary>
        /// True by default, so a new bottom section sits after the replied-to message unless this
        /// is changed.
        /// </summary>
        private bool m_bAfterReplyMessage = true;        
    }
}
