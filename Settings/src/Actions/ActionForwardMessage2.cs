/*
 * Holds the settings of a forward-message rule action: the target addresses and a subject template
 * that starts as the original subject. The data contract serializer skips constructors, so
 * AfterDeserialize puts empty objects in place of members missing from stored data. Description
 * shows the addresses as a link back to the action.
 */
using System;
using System.ComponentModel;
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using Common;
using System.Runtime.Serialization;
using ER.Shared.Settings.Disclaimers;

namespace Settings.Actions
{
    /// <summary>
    /// <para>Message forwarding.</para>
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com") ]
    public class ActionForwardMessage2 : IRuleActionDesc, IDirtyIndicatorHost
	{
        private CAddressesVectorForwardMessage m_addresses;

        string m_strID = Guid.NewGuid().ToString();


        /// <summary>
        /// The field is not a data member, so the contract serializer leaves it out in any case. It
        /// is null after reading until a host assigns DirtyIndicator.
        /// </summary>
        [NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

        private TemplateText m_templateSubject = new TemplateText();
        

		public ActionForwardMessage2()
		{
            ER.Shared.Placeholders.PlaceholderOriginalSubject placeholder = new ER.Shared.Placeholders.PlaceholderOriginalSubject();

            m_templateSubject.Placeholders.Add(placeholder);

            // With the Tag as its only content, the forwarded subject is the original subject
            // unchanged.
            m_templateSubject.Content = placeholder.Tag;

            m_addresses = new CAddressesVectorForwardMessage();
        }

        /// <summary>
        /// Runs after all members have been read. A stored action with no Addresses or
        /// SubjectTemplate gets empty objects here, so Description can call m_addresses.ToString()
        /// without hitting null.
        /// </summary>
        [OnDeserialized]
        private void AfterDeserialize(StreamingContext context)
        {           
            if (m_templateSubject == null)
                m_templateSubject = new TemplateText();
            
            if (m_addresses == null)
                m_addresses = new CAddressesVectorForwardMessage();
        }

        [DataMember]
        public CAddressesVectorForwardMessage Addresses
        {
            get { return m_addresses; }
            set 
                {
                m_addresses = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
                }
        }
	
        [DataMember]
		public TemplateText SubjectTemplate
		{
			get { return m_templateSubject; }
			set 
			{
                m_templateSubject = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
            }
		}

		#region IRuleActionDesc Members

		public string DisplayName
		{
			get { return Properties.Resources.IDS_ACTION_NAME_FORWARD_MESSAGE; }
		}




		#region IDirtyIndicatorHost Members

		public CDirtyIndicator DirtyIndicator
		{
			get { return m_dirtyIndicator; }
			set { m_dirtyIndicator = value; }
		}

		#endregion

		/// <summary>
		/// The link text is whatever the address collection's ToString returns.
		/// </summary>
		public CDescription Description
		{
			get 
			{
				CDescription desc = new CDescription();
				desc.Add(new CDescriptionPartText("Forward message to"));
				desc.Add(new CDescriptionPartLink(m_addresses.ToString(), this));
				return desc;
			}
		}

		#endregion

        /// <summary>
        /// ID has no setter. Only SetNewIDAfterClone changes it after construction.
        /// </summary>
        public string ID
        {
            get { return m_strID; }
        }

        public void SetNewIDAfterClone(string newID)
        {
            m_strID = newID;
        }
	}
}
