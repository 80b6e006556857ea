/*
 * Rule action describing what to do with attachments: save, remove or both; which ones (all, by
 * filename collections or by size); and where and under what names saved files go. It also sets
 * whether and how the recipient is notified, with HTML, plain-text and RTF notification templates.
 * Every setting is a data member with a plain setter that does not touch the indicator, so a
 * change is flagged by calling SetDirty. Description assembles up to three text parts from the
 * processing type, scope and notification values.
 */
using System;
using System.Runtime.Serialization;
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using ER.Shared.Settings.Disclaimers;
using Common;
using Settings.Filters.Attachments;

namespace Settings.Actions.RemoveAttachments
{
	// Every placeholder type that may appear in the stored templates or the IPlaceholderDesc array
	// is listed, because the serializer rebuilds only concrete types it has been told about. An
	// unlisted placeholder type met through these members fails to deserialize.
	[DataContract(Namespace = "http://www.calnelia.com")]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderRotatingText))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderMessageAttachmentsFilenamesAsLinks))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderMessageID))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderMessageSubject))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderMessageTime))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderOriginalRecipient))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderOriginalSender))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderOriginalSubject))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderQRCode))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderRecipientAddress))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderRecipientShort))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderRotatingImage))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderUniqueNumber))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderMessageAttachmentsFilenames))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderEmailAsLink))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderPhoto))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderPhotoComplex))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderProperty))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderWebPageAsLink))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderWebPageWithHttp))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderSendingServerName))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderRtOpenTag))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderAutorespondMessage))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderRtCloseTag))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderCounter))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderDateTime))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderDateTimeGeneric))]
	[KnownType(typeof(ER.Shared.Placeholders.PlaceholderMessageAttachmentFilename))]
	public class ActionRemoveAttachments: IDirtyIndicatorHost, IRuleActionDesc
	{

		// fields
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private string m_strID = Guid.NewGuid().ToString();
		// This field, the processing type and the notification have no initializer, so they start
		// at their first members: All, Save and None.
		private EnumScope m_scope;
		private AttachmentsSizeDesc m_sizeDesc = new AttachmentsSizeDesc();
		private AttachmentsFilenamesCollectionsArray m_filenamesCollection = new AttachmentsFilenamesCollectionsArray();
		private EnumProcessingType m_processingType;
		private string m_targetFolderPath = string.Empty;
		// Defaults to AddUniqueNumber, the last of the three EnumIfFileExists members.
		private EnumIfFileExists m_ifFileExists = EnumIfFileExists.AddUniqueNumber;
		private TemplateText m_filenameTemplate = new TemplateText();
		// Starts as an empty array, not null, so code reading the tree template can iterate it
		// directly.
		private IPlaceholderDesc[] m_directoryTreeTemplate = new IPlaceholderDesc[0];

		private EnumNotification m_notification;
		private TemplateTextHtml m_templateHtml = new TemplateTextHtml();
		private TemplateText m_templatePlainText = new TemplateText();
		private TemplateText m_templateRtf = new TemplateText();

		#region EnumProcessingType
		public enum EnumProcessingType
		{
			Save,
			SaveAndDelete,
			OnlyDelete
		}
		#endregion EnumScope
		#region EnumScope
		public enum EnumScope
		{
			All,
			SpecifiedByType,
			SpecifiedBySize
		}
		#endregion EnumScope
		#region EnumNotification
		public enum EnumNotification
		{
			None,
			InsertAsHeader,
			InsertAsFooter,
			AttachAsHtml
		}
		#endregion EnumNotification
		#region EnumIfFileExists
		public enum EnumIfFileExists
		{
			DoNothing,
			Overwrite,
			AddUniqueNumber
		}
		#endregion EnumOverwrite
		#region DisplayName
		public string DisplayName
		{
			get { return Settings.Properties.Resources.IDS_ACTION_NAME_STRIP_DUMP_ATTACHMENTS; }
		}
		#endregion DisplayName
		#region ID
		public string ID
		{
			get
			{
				return m_strID;
			}
		}
		#endregion
		#region Description
		public CDescription Description
		{
			get
			{
				CDescription desc = new CDescription();

				// Three independent switches each append one phrase. For example, SaveAndDelete,
				// SpecifiedBySize and InsertAsFooter give "Save and remove", "attachments
				// specified by size" and "and notify the message recipient in the footer of
				// message".
				switch (ProcessingType)
				{
					case EnumProcessingType.Save:
						desc.Add(new CDescriptionPartText("Save"));
						break;
					case EnumProcessingType.OnlyDelete:
						desc.Add(new CDescriptionPartText("Remove"));
						break;
					case EnumProcessingType.SaveAndDelete:
						desc.Add(new CDescriptionPartText("Save and remove"));
						break;
					// A value outside the enum, possible through a cast, adds nothing, so the
					// description simply lacks that part.
					default:
						break;
				}

				switch (Scope)
				{
					case EnumScope.All:
						desc.Add(new CDescriptionPartText("all attachments"));
						break;
					case EnumScope.SpecifiedBySize:
						desc.Add(new CDescriptionPartText("attachments specified by size"));
						break;
					// SpecifiedByType is described to the user as selection by filename.
					case EnumScope.SpecifiedByType:
						desc.Add(new CDescriptionPartText("attachments specified by filename"));
						break;
					default:
						break;
				}

				switch (this.Notification)
				{
					case EnumNotification.AttachAsHtml:
						desc.Add(new CDescriptionPartText("and add a notification for the message recipient as an attachment"));
						break;
					case EnumNotification.InsertAsFooter:
						desc.Add(new CDescriptionPartText("and notify the message recipient in the footer of message"));
						break;
					case EnumNotification.None:
						desc.Add(new CDescriptionPartText("and do not notify the message recipient"));
						break;
					case EnumNotification.InsertAsHeader:
						desc.Add(new CDescriptionPartText("and notify the message recipient in the header of message"));
						break;
					default:
						break;
				}

				return desc;
			}
		}
		#endregion Description
		#region public methods
		// Replaces the GUID given at construction; the ID is not a data member, so only
		// construction and this method set it.
		public void SetNewIDAfterClone(string newID)
		{
			m_strID = newID;
		}
		#region DirtyIndicator
		public CDirtyIndicator DirtyIndicator
		{
			get
			{
				return m_dirtyIndicator;
			}
			set
			{
				m_dirtyIndicator = value;
			}
		}
		#region SetDirty
		/// <summary>
		/// marks current action as dirty
		/// </summary>
		public void SetDirty()
		{
			// The indicator is absent after data-contract deserialization, which skips field
			// initializers, unless one is assigned through DirtyIndicator.
			if (m_dirtyIndicator != null)
			{
				m_dirtyIndicator.IsDirty = true;
			}
		}
		#endregion SetDirty
		#endregion DirtyIndicator
		#endregion public methods

		#region properties
		#region TargetFolderPath
		[DataMember]
		public string TargetFolderPath
		{
			get { return m_targetFolderPath; }
			// Stored as given, with no path checks here; it starts as an empty string.
			set { m_targetFolderPath = value; }
		}
		#endregion TargetFolderPath
		[DataMember]
		public EnumIfFileExists IfFileExists
		{
			get
			{
				return m_ifFileExists;
			}
			set { m_ifFileExists = value; }
		}

		[DataMember]
		public TemplateText FilenameTemplate
		{
			// Defaults to a new template object rather than null.
			get { return m_filenameTemplate; }
			set { m_filenameTemplate = value; }
		}
		[DataMember]
		public AttachmentsSizeDesc AttachmentsSizeDesc
		{
			get
			{
				return m_sizeDesc;
			}
			set { m_sizeDesc = value; }
		}
		// The filenames collection and the size description are both kept whatever Scope is, so
		// switching scope does not clear the other.
		[DataMember]
		public AttachmentsFilenamesCollectionsArray AttachmentsFilenamesCollection
		{
			get
			{
				return m_filenamesCollection;
			}
			set
			{
				m_filenamesCollection = value;
			}
		}
		[DataMember]
		public EnumScope Scope
		{
			get
			{
				return m_scope;
			}
			set
			{
				m_scope = value;
			}
		}
		[DataMember]
		public EnumProcessingType ProcessingType
		{
			get
			{
				return m_processingType;
			}
			set
			{
				m_processingType = value;
			}
		}
		// None is the default. The other values pick header, footer or an attached HTML notice, as
		// worded in Description.
		[DataMember]
		public EnumNotification Notification
		{
			get { return m_notification; }
			set { m_notification = value; }
		}

		[DataMember]
		public IPlaceholderDesc[] DirectoryTreeTemplate
		{
			get { return m_directoryTreeTemplate; }
			set { m_directoryTreeTemplate = value; }
		}
		// Three notification templates, one per body format, are stored side by side; each starts
		// as a new object.
		[DataMember]
		public TemplateTextHtml NotificationTemplateHtml
		{
			get { return m_templateHtml; }
			set { m_templateHtml = value; }
		}
		[DataMember]
		public TemplateText NotificationTemplatePlainText
		{
			get { return m_templatePlainText; }
			set { m_templatePlainText = value; }
		}
		[DataMember]
		public TemplateText NotificationTemplateRtf
		{
			get { return m_templateRtf; }
			set { m_templateRtf = value; }
		}

		#endregion properties
	}
}
