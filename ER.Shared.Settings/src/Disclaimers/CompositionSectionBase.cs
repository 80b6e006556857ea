/*
 * Common state for the four surrounding sections: visibility, content text and insertion options.
 * Each subclass gives its own DisplayName.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public abstract class CompositionSectionBase : ICompositionSection
    {
        protected CompositionSectionBase()
        {
        }

        /// <summary>
        /// The options passed in are stored by reference, and null is accepted.
        /// </summary>
        protected CompositionSectionBase(bool bVisible, string strContent, CompositionSectionOptions options)
        {
            m_strContent = strContent;
            m_bVisible = bVisible;
            m_options = options;
        }

        #region public properties

        public abstract string DisplayName { get; }

        [DataMember]
        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        [DataMember]
        public string Content
        {
            get { return m_strContent; }
            set { m_strContent = value; }
        }

        [DataMember]
        public CompositionSectionOptions Options
        {
            get { return m_options; }
            set { m_options = value; }
        }

        #endregion

        /// <summary>
        /// Visible defaults to true here; the Left, Right and Top parameterless constructors switch
        /// it to false, while Bottom keeps it.
        /// </summary>
        private bool m_bVisible = true;
        private string m_strContent = string.Empty;
        private CompositionSectionOptions m_options = new CompositionSectionOptions();
    }
}
