/*
 * Describes one mail rule: its conditions, exceptions, actions, schedule, processing options,
 * categories, authorship data, ID, timestamp and content hash. It is stored with the data contract
 * serializer, and the known-type list names the concrete filter and action classes its collections
 * may hold. Most setters flag one dirty indicator, which DirtyIndicator passes on to the actions
 * and the schedule. CalculateContentHash serializes the whole rule and keeps an MD5 digest of it.
 * Clone copies the rule under a new ID.
 */
namespace Settings
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using ER.Shared.Settings;
    using ER.Shared.Settings.Filters;
    using Settings.Actions;
    using Settings.Actions.RemoveAttachments;
    using Settings.Filters;
    using Common;
    using ER.Shared.Settings.Scheduler;
    using C2Common;

	/// <summary>
	/// <para>Rule description.</para>
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com", Name = "Rule")]
    [KnownType(typeof(FilterCollection))]
    [KnownType(typeof(ActionForwardMessage2))]
    [KnownType(typeof(ActionModifySubject))]
    [KnownType(typeof(ActionCompressAttachments))]
    [KnownType(typeof(ActionBlockMessage))]
    [KnownType(typeof(ActionApplyFullComposition))]
    [KnownType(typeof(Filters.FilterFindKeyword))]
    [KnownType(typeof(Filters.FilterAttachments))]
    [KnownType(typeof(ActionRemoveKeyword))]
    [KnownType(typeof(ActionApplyInsertDisclaimer))]
    [KnownType(typeof(Filters.FilterSecureMessageType))]
    [KnownType(typeof(ER.Shared.Settings.Actions.ActionForceEmailFormat))]
    [KnownType(typeof(ActionApplyInsertSignature))]
    [KnownType(typeof(ActionAutoRespond))]
    [KnownType(typeof(ActionAddAttachment))]
    [KnownType(typeof(ActionAddRecipients))]
    [KnownType(typeof(ActionRemoveContent))]
    [KnownType(typeof(ActionRemoveStationery))]
    [KnownType(typeof(ActionSenderAddressRewrite2))]
    [KnownType(typeof(ActionRemoveAttachments))]
    [KnownType(typeof(Filters.FilterMessageType))]
    [KnownType(typeof(FilterFindContent))]
    [KnownType(typeof(Filters.FilterSubjectEquals))]
    [KnownType(typeof(Filters.FilterSubjectRegex))]
    [KnownType(typeof(Filters.FilterMessageDirection))]
    [KnownType(typeof(Filters.FilterDiagnostic))]
    [KnownType(typeof(Filters.FilterUserBelongsToBlacklist))]
    public class RuleDesc
		: IRule,
		IDirtyIndicatorHost,
        ISyncItem
	{

		private bool m_bActive;
		private string m_strCreatedBy;
		private string m_strLastModifiedBy;
		private DateTime m_createdOn;
		private DateTime m_lastModifiedOn;
		private string m_strCreatorRoleId;
        // Set to local time when the rule is built; none of the setters here refresh it.
        private DateTime m_timeStamp = DateTime.Now;

		// Formatting with "{0}" returns the GUID string itself, 36 characters with hyphens.
		private string m_strID = string.Format("{0}", Guid.NewGuid().ToString());

		private string m_strName = "";
		private string m_strDescription = "";
		protected CRuleActionsContainer m_actions = new CRuleActionsContainer();
		private ER.Shared.Settings.RuleProcessingOptions m_processingOptions = new ER.Shared.Settings.RuleProcessingOptions();
		private CScheduleDesc m_scheduleDesc = new CScheduleDesc();
		// This field is not a data member, so it is null after reading until DirtyIndicator is
		// assigned, which is why the setters check for null.
		[NonSerialized]
		private CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private FilterCollection m_conditions = new FilterCollection();
		private FilterCollection m_exceptions = new FilterCollection();
		private string[] m_categories = new string[0];

        protected string m_strContentHash = string.Empty;
 	
		public RuleDesc()
		{			
		}
		
		// The values go through the setters, so a rule built this way is flagged dirty if an
		// indicator is present.
		public RuleDesc(string strName, bool bActive)
		{			
			Name = strName;
			Active = bActive;
		}

        // The hash covers every data member, including ID and TimeStamp. Two rules with equal
        // settings but different IDs therefore hash differently.
        public string CalculateContentHash()
        {
            // Clearing first means the ContentHash member is written empty. Without this, the hash
            // would feed into itself, and two calls in a row would give different results.
            m_strContentHash = string.Empty;

            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(Settings.RuleDesc));

                // Disposing the writer flushes it, so the stream holds the whole XML before it is
                // hashed.
                using (XmlWriter textWriter = XmlWriter.Create(stream))
                {
                    serializer.WriteObject(textWriter, this);
                }

                // The stream is left at its end after writing; it has to be rewound, or the hash
                // would cover no bytes.
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                using (System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
                {
                    byte[] hash = md5.ComputeHash(stream);
                    // The 16-byte MD5 digest becomes a 24-character Base64 string ending in "==".
                    // It is stored and also returned.
                    m_strContentHash = Convert.ToBase64String(hash);
                    return m_strContentHash;                   
                }
            }
        }       
		[DataMember]
		public string ID
		{
			get { return m_strID; }
			set { m_strID = value; }
		}

		[DataMember]
		public string Name
		{
			get { return m_strName; }
			set 
			{ 
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
				
				m_strName = value; 
			}
		}

		[DataMember]
		public System.DateTime TimeStamp
		{
			get { return m_timeStamp; }
			set { m_timeStamp = value; }
		}

		// Setting the hash does not flag the rule dirty.
		[DataMember]
		public string ContentHash
		{
			get { return m_strContentHash; }
			set { m_strContentHash = value; }
		}

		[DataMember]
		public FilterCollection Conditions
		{
			get { return m_conditions; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
				
				m_conditions = value; 
			}
		}

		[DataMember]
		public FilterCollection Exceptions
		{
			get { return m_exceptions; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_exceptions = value; 
			}
		}


		[DataMember]
		public CRuleActionsContainer Actions
		{
			get { return m_actions; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_actions = value; 
			}
		}

		[DataMember]
		public bool Active
		{
			get { return m_bActive; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_bActive = value; 
			}
		}

		[DataMember]
		public string Description
		{
			get { return m_strDescription; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_strDescription = value; 
			}
		}

		// Instead of flagging dirty, the setter hands the rule's indicator to the new schedule, so
		// later changes inside the schedule flag this rule.
		[DataMember]
		public CScheduleDesc Schedule
		{
			get { return m_scheduleDesc; }
			set 
			{
                m_scheduleDesc = value;

				if (m_scheduleDesc != null)
					m_scheduleDesc.DirtyIndicator = m_dirtyIndicator;
			}
		}

		[DataMember]
		public ER.Shared.Settings.RuleProcessingOptions ProcessingOptions
		{
			get { return m_processingOptions; }
			set 
			{
                m_processingOptions = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
			}
		}

        [DataMember]
		public string[] Categories
		{
			get { return m_categories; }
			set 
			{
				m_categories = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
			}
		}

        [DataMember]
		public string CreatedBy
		{
			get { return m_strCreatedBy; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_strCreatedBy = value; 
			}
		}

        [DataMember]
		public string LastModifiedBy
		{
			get { return m_strLastModifiedBy; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_strLastModifiedBy = value; 
			}
		}

        // Also sets LastModifiedOn to the same value, which flags the rule dirty.
        [DataMember]
		public DateTime CreatedOn
		{
			get { return m_createdOn; }
			set 
			{
				m_createdOn = value;
				LastModifiedOn = value;
			}
		}

        [DataMember]
		public DateTime LastModifiedOn
		{
			get { return m_lastModifiedOn; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_lastModifiedOn = value; 
			}
		}

        // The setter is private; Clone and the serializer are the callers that assign it.
        [DataMember]
		public string CreatorRoleId
		{
			get { return m_strCreatorRoleId; }
			private set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_strCreatorRoleId = value; 
			}
		}

		#region IDirtyIndicatorHost Members

		// One indicator is shared with the actions container and the schedule, so a change in
		// either one marks the whole rule dirty.
		public CDirtyIndicator DirtyIndicator
		{
			get { return m_dirtyIndicator; }
			set 
			{
                m_dirtyIndicator = value;

				if (m_actions != null)
					m_actions.DirtyIndicator = value; 

				if (m_scheduleDesc != null)
					m_scheduleDesc.DirtyIndicator = value;
			}
		}

		#endregion

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>A copy of the current instance with a new ID.</returns>
		public RuleDesc Clone(string strCreatorRoleId)
		{
            // The copy is made through CObjectCloner, then given a fresh GUID so it never shares
            // the source's ID.
            RuleDesc cloned = CObjectCloner<RuleDesc>.ProceedWcf(this);
            cloned.ID = string.Format("{0}", Guid.NewGuid().ToString());

            // A null or empty role ID leaves the copy with the source rule's CreatorRoleId.
            if(!string.IsNullOrEmpty(strCreatorRoleId))
                cloned.CreatorRoleId = strCreatorRoleId;

            return cloned;
		}
	}
}
