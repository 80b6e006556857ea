/*
 * Holds the settings of a sender-address rewrite action: a flag to use a default address, the
 * default rewrite mapping, and a collection of address rewrites. Setters flag the shared dirty
 * indicator when one is attached. OnDeserialized restores an empty Addresses collection when
 * stored data lacks it, because the serializer skips field initializers. The description is fixed
 * text.
 */
namespace Settings.Actions
{
	using System;
    using System.Runtime.Serialization;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using ER.Shared.Placeholders;
	using ER.Shared.Settings;
	using System.ComponentModel;
	using Common;


	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionSenderAddressRewrite2 : IRuleActionDesc, IDirtyIndicatorHost
	{
		/// <summary>
		/// Defaults to false, both on construction and when the member is missing from stored data.
		/// </summary>
		private bool m_bUseDefaultAddress;
		[NonSerialized()]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

		private string m_strID = Guid.NewGuid().ToString();
		private RewriteMapped m_defaultRewrite = new RewriteMapped();
        private RewriteAddresses2 m_addresses = new RewriteAddresses2();

        public ActionSenderAddressRewrite2()
		{

		}

        /// <summary>
        /// Only Addresses is restored here; the other members keep whatever the serializer read.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (m_addresses == null)
            {
                m_addresses = new RewriteAddresses2();
            }
        }
  
		/// <summary>
		/// The serialized name follows the property, so renaming the property breaks stored data.
		/// </summary>
		[DataMember]
		public bool UseDefaultAddress
		{
			get { return m_bUseDefaultAddress; }			
			set 
			{
                m_bUseDefaultAddress = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
			}
		}

		[DataMember]
		public RewriteMapped DefaultRewrite
		{
			get { return m_defaultRewrite; }
			set 
			{
				m_defaultRewrite = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
			}
		}

        [DataMember]
        public RewriteAddresses2 Addresses
        {
            get { return m_addresses; }
            set
            {
                m_addresses = value;

                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
            }
        }

      #region IRuleActionDesc Members

      public string DisplayName
      {
			get { return Properties.Resources.IDS_ACTION_NAME_REWRITE_SENDERS_ADDRESS; }
		}

      /// <summary>
      /// The ID is not a data member; only SetNewIDAfterClone changes it.
      /// </summary>
      public string ID
		{
			get { return m_strID; }
		}
		
      public CDescription Description
		{
			get 
			{
				CDescription desc = new CDescription();
				desc.Add(new CDescriptionPartText("Change the sender's address"));
				return desc;
			}
		}

    	public void SetNewIDAfterClone(string newID)
		{
			m_strID = newID;
		}	

		#endregion

		#region IDirtyIndicatorHost Members

		public CDirtyIndicator DirtyIndicator
		{
			get { return m_dirtyIndicator; }
			set { m_dirtyIndicator = value; }
		}

		#endregion
	}	
}
