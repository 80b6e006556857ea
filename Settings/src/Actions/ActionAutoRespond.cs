/*
 * Holds the settings of an auto-respond rule action: who gets the reply, who it appears to come
 * from, the subject and body templates, attachments, frequency options and what happens to the
 * original message. The default constructor sends the reply to the original sender, from the
 * original recipient, with the original subject as its subject. The nested options and attachment
 * classes are serialized as parts of the action. Setters that replace a member also flag the
 * shared dirty indicator when one is attached.
 */
namespace Settings.Actions
{
	using System;
	using System.Xml.Schema;
	using System.Xml.Serialization;
    using System.Runtime.Serialization;
	using System.Text;
	using ER.Shared.Placeholders;
	using ER.Shared.Settings;
    using System.ComponentModel;
	using ER.Shared.Settings.Disclaimers;
	using Common;
	using Properties;
    using C2Common;

	/// <summary>
	/// The known types let the serializer rebuild the concrete recipient and sender classes held in
	/// Recipients and Sender, which are declared only as a list type and an interface.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(RecipientDescOriginalSender))]
    [KnownType(typeof(SenderDesc))]
    [KnownType(typeof(SenderDescOriginalRecipient))]
	public class ActionAutoRespond : 
		IRuleActionDesc, 
		IDirtyIndicatorHost
	{
        /// <summary>
        /// Defaults are loop protection on, MaxFrequency 10, TimeFrequency 1 and TimeUnit Hour. The
        /// data contract serializer does not run field initializers when it reads, so a member
        /// missing from stored data comes back as false, 0 or Minute rather than these defaults.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com")]
        public class CRuleActionAutoRespondOptions
        {
            private bool m_bLoopProtection = true;
            private int m_iMaxFrequency = 10;
            private int m_iTimeFrequency = 1;
            private EnumTimeUnitType m_enumTimeUnit = EnumTimeUnitType.Hour;

            public CRuleActionAutoRespondOptions()
            {
            }

            [DataMember]
            public bool LoopProtection
            {
                get
                {
                    return this.m_bLoopProtection;
                }
                set
                {
                    this.m_bLoopProtection = value;
                }
            }

            [DataMember]
            public int MaxFrequency
            {
                get
                {
                    return this.m_iMaxFrequency;
                }
                set
                {
                    this.m_iMaxFrequency = value;
                }
            }

            [DataMember]
            public int TimeFrequency
            {
                get
                {
                    return this.m_iTimeFrequency;
                }
                set
                {
                    this.m_iTimeFrequency = value;
                }
            }

            [DataMember]
            public EnumTimeUnitType TimeUnit
            {
                get
                {
                    return this.m_enumTimeUnit;
                }
                set
                {
                    this.m_enumTimeUnit = value;
                }
            }
        }


        /// <summary>
        /// The members are stored by name, so renaming one breaks stored settings. Minute (value 0)
        /// is the enum's default value.
        /// </summary>
        public enum EnumTimeUnitType
        {
            Minute,

            Hour,

            Day
        }
        
        /// <summary>
        /// FilesSource decides which of FixedPaths or HotFolderPath is used; ToString reads only
        /// the one that matches it.
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com")]
        public class CAttachmentsSettings
        {
            private EnumAttachmentFilesSource m_filesSource;
            private FilePathsList m_fixedPaths = new FilePathsList();
            private string m_strHotFolderPath = "";

            public CAttachmentsSettings()
            {
            }            

            [DataMember]
            public FilePathsList FixedPaths
            {
                get
                {
                    return m_fixedPaths;
                }
                set
                {
                    m_fixedPaths = value;
                }
            }

            [DataMember]
            public string HotFolderPath
            {
                get
                {
                    return m_strHotFolderPath;
                }
                set
                {
                    m_strHotFolderPath = value;
                }
            }

            [DataMember]
            public EnumAttachmentFilesSource FilesSource
            {
                get
                {
                    return m_filesSource;
                }
                set
                {
                    m_filesSource = value;
                }
            }

            /// <summary>
            /// Builds a short display text. For fixed paths "C:\a\x.pdf" and "D:\b\y.doc" it gives
            /// "x.pdf; y.doc". An empty hot-folder path, or a FilesSource value with no case here,
            /// gives an empty string.
            /// </summary>
            public override string ToString()
            {
                string strResult = "";

                switch (m_filesSource)
                {
                    case EnumAttachmentFilesSource.sourceFixedFiles:
                        {
                            StringBuilder sb = new StringBuilder();                            
							// Only the file name of each path is shown, so two paths that end in
							// the same name appear twice.
							foreach (string strPath in m_fixedPaths)
                            {
                                sb.Append(System.IO.Path.GetFileName(strPath));
                                sb.Append("; ");
                            }

                            // Trimming spaces and semicolons from both ends removes the "; " left
                            // after the last name.
                            strResult = sb.ToString().Trim(new char[] { ' ', ';' });
                        }
                        break;
                    case EnumAttachmentFilesSource.sourceHotFolder:
                        strResult = string.IsNullOrEmpty(m_strHotFolderPath) ? string.Empty : string.Format("Attach all files from the folder \"{0}\"", m_strHotFolderPath);
                        break;
                }

                return strResult;
            }        
        }
            

		/// <summary>
		/// Set in the constructor rather than by an initializer, so that it starts with the
		/// original-sender recipient.
		/// </summary>
		private RecipientDescList m_recipients;
		private CAttachmentsSettings m_attachments = new CAttachmentsSettings();
		private ISenderDesc m_sender;
        
		private TemplateTextHtml m_templateHtml = new TemplateTextHtml();
		private TemplateText m_templatePureText = new TemplateText();
		private TemplateText m_templateSubject = new TemplateText();
		private EnumMailFormat m_format = EnumMailFormat.HighlyFormatted;
		private EnumOriginalMessageAction m_enumOriginalMsgAction;
		private CRuleActionAutoRespondOptions m_options = new CRuleActionAutoRespondOptions();
		/// <summary>
		/// Every new instance gets its own GUID. The ID setter and SetNewIDAfterClone are the only
		/// ways to replace it.
		/// </summary>
		private string m_strID = Guid.NewGuid().ToString();

		/// <summary>
		/// This field is not a data member. After deserialization it is null until a host assigns
		/// DirtyIndicator, which is why every setter checks it for null.
		/// </summary>
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

		public ActionAutoRespond()
		{
			m_recipients = new RecipientDescList();
			m_recipients.Add(new RecipientDescOriginalSender());

			m_sender = new SenderDescOriginalRecipient();


			PlaceholderOriginalSubject subject = new PlaceholderOriginalSubject();
			m_templateSubject.Placeholders.Add(subject);

			// Doubled braces are literal, so the content is the placeholder's display name wrapped
			// in braces. The other actions in this code use the placeholder's Tag instead.
			m_templateSubject.Content = string.Format("{{{0}}}", subject.DisplayName); 
		}

		#region IRuleActionDesc Members

		public string DisplayName
		{
			get { return Resources.IDS_ACTION_NAME_AUTO_RESPOND; }
		}

		/// <summary>
		/// The middle part is a link that points back to this action, between two plain-text parts.
		/// </summary>
		public CDescription Description
		{
			get
			{
				CDescription desc = new CDescription();
				desc.Add(new CDescriptionPartText("Auto respond with"));
				desc.Add(new CDescriptionPartLink("defined", this));
				desc.Add(new CDescriptionPartText("message"));
				return desc;
			}
		}

		#endregion

		#region IDirtyIndicatorHost Members

		public CDirtyIndicator DirtyIndicator
		{
			get { return m_dirtyIndicator; }
			set { m_dirtyIndicator = value; }
		}

		#endregion

		/// <summary>
		/// Only replacing the template flags the dirty indicator. Changing the object that the
		/// getter returns does not.
		/// </summary>
		[DataMember]
		public TemplateTextHtml TemplateHtml
		{
			get { return m_templateHtml; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_templateHtml = value; 
			}
		}

		[DataMember]
		public TemplateText TemplatePureText
		{
			get { return m_templatePureText; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_templatePureText = value; 
			}
		}

		[DataMember]
		public TemplateText TemplateSubject
		{
			get { return m_templateSubject; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
				
				m_templateSubject = value; 
			}
		}

		[DataMember]
		public EnumMailFormat Format
		{
			get { return m_format; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
				
				m_format = value; 
			}
		}

		[DataMember]
		public CAttachmentsSettings Attachments
		{
			get { return m_attachments; }
			set 
			{
				m_attachments = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
			}
		}
        
		[DataMember]
		public RecipientDescList Recipients
		{
			get { return m_recipients; }
			set 
			{
				m_recipients = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
			}
		}

		[DataMember]
		public ISenderDesc Sender
		{
			get { return m_sender; }
			set 
			{
				m_sender = value;

				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
			}
		}

		[DataMember]
		public CRuleActionAutoRespondOptions Options
		{
			get { return m_options; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;

				m_options = value; 
			}
		}

		[DataMember]
		public EnumOriginalMessageAction OriginalMessageAction
		{
			get { return m_enumOriginalMsgAction; }
			set 
			{
				if (m_dirtyIndicator != null)
					m_dirtyIndicator.IsDirty = true;
				
				m_enumOriginalMsgAction = value; 
			}
		}
        
		/// <summary>
		/// Unlike the other setters, this one never flags the dirty indicator.
		/// </summary>
		[DataMember]
		public string ID
		{
			get { return m_strID; }
			set { m_strID = value; }
		}

		/// <summary>
		/// Sets the new ID after clone.
		/// </summary>
		/// <param name="newID">The new ID.</param>
		public void SetNewIDAfterClone(string newID)
		{			
			m_strID = newID;
		}
    }
}
