/*
 * Base of the rule actions that carry a composition layout and an ID. Its description is a single
 * link to the action under DisplayName. Replacing the layout marks the dirty indicator, which may
 * be one shared with the rule.
 */
using System;
using System.Runtime.Serialization;
using ER.Shared.Settings.Disclaimers;

namespace ER.Shared.Settings.Actions
{
    /// <summary>
    /// Puts the message into a layout of disclaimer sections around the original body, for each
    /// body format. Derived actions choose the sections a disclaimer, signature or full layout shows.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public abstract class ActionApplyMessageComposition : IRuleActionDesc, Common.IDirtyIndicatorHost
    {
        /// <summary>
        /// DataContract deserialization skips field initializers, so this is null after loading;
        /// that is the reason for the null check in the setter.
        /// </summary>
        [NonSerialized]
        private Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

        private CompositionLayoutsContainer m_compositionLayout = new CompositionLayoutsContainer();

        [DataMember]
        public CompositionLayoutsContainer CompositionLayout
        {
            get { return m_compositionLayout; }
            set
            {
                m_compositionLayout = value;
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
            }
        }

        [DataMember]
        public string ID { get; set; } = Guid.NewGuid().ToString();

        public abstract string DisplayName { get; }

        public CDescription Description
        {
            get
            {
                // Built anew on each read, so it follows the current DisplayName.
                CDescription description = new CDescription();
                description.Add(new CDescriptionPartLink(DisplayName, this));
                return description;
            }
        }

        public void SetNewIDAfterClone(string newID)
        {
            ID = newID;
        }

        public Common.CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set { m_dirtyIndicator = value; }
        }
    }
}
