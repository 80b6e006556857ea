/*
 * Section above the body that can stretch to the left or right. The parameterless constructor
 * hides it, while the full constructor takes visibility from its argument.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Disclaimers
{    
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionSectionTop : CompositionSectionBase
    {
        /// <summary>
        /// Hidden by default; the base class would otherwise leave it visible.
        /// </summary>
        public CompositionSectionTop()
        {
            Visible = false;
        }
        
        /// <summary>
        /// Unlike Bottom, this constructor has no AfterReplyMessage parameter, because Top has only
        /// the two expand flags.
        /// </summary>
        public CompositionSectionTop(bool bVisible, string strContent, CompositionSectionOptions options, bool bExpandLeft, bool bExpandRight)
            : base(bVisible, strContent, options)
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

        public override string DisplayName
        {
            get { return "Top";}
        }
        #endregion

        /// <summary>
        /// Both expand flags start false, so a default top section stretches in neither direction.
        /// </summary>
        private bool m_bExpandLeft = false;
        
        private bool m_bExpandRight = false;
    }
}
