/*
 * Rule action that holds the body format a message is converted to and the font used when text
 * becomes HTML. Setting TargetFormat marks the dirty indicator. The description reads as fixed
 * text followed by a link that names the format.
 */
using System;
using System.Runtime.Serialization;
using Common;

namespace ER.Shared.Settings.Actions
{
    /// <summary>
    /// Converts the message body to another format; text turned into HTML gets the given font.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ActionForceEmailFormat : IRuleActionDesc, IDirtyIndicatorHost
    {
        /// <summary>
        /// This field is null after DataContract deserialization because initializers don't run;
        /// that is why the setter checks it.
        /// </summary>
        [NonSerialized]
        private CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

        private EnumMailFormat m_targetFormat = EnumMailFormat.HighlyFormatted;

        [DataMember]
        public EnumMailFormat TargetFormat
        {
            get { return m_targetFormat; }
            set
            {
                m_targetFormat = value;
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
            }
        }

        [DataMember]
        public Font TargetHtmlFont { get; set; }

        /// <summary>
        /// Starts as a new GUID; SetNewIDAfterClone replaces it wholesale.
        /// </summary>
        [DataMember]
        public string ID { get; set; } = Guid.NewGuid().ToString();

        public string DisplayName
        {
            get { return "Force email format"; }
        }

        public CDescription Description
        {
            get
            {
                CDescription description = new CDescription();
                description.Add(new CDescriptionPartText("Convert the message to"));
                // The link text is the enum member name, for example "HighlyFormatted", and the
                // link's owner is this action.
                description.Add(new CDescriptionPartLink(m_targetFormat.ToString(), this));
                return description;
            }
        }

        public void SetNewIDAfterClone(string newID)
        {
            ID = newID;
        }

        public CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set { m_dirtyIndicator = value; }
        }
    }
}
