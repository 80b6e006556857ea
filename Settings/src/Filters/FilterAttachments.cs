/*
 * Holds a rule condition on attachments. AtachmentFilterType chooses among a filename collection,
 * a size description and a count. All three members stay unset until assigned. IsValid accepts
 * every combination.
 */
namespace Settings.Filters
{
	using System;
	using ER.Shared.Settings;
	using ER.Shared.Settings.Filters;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using System.Xml.Schema;
	using Common;
	using Settings.Filters.Attachments;

	[System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com") ]
	public class FilterAttachments : Filter
	{
		/// <summary>
		/// A new filter starts at Any. The serializer skips initializers, so a stored filter
		/// without this member reads back as None, the enum's zero value.
		/// </summary>
		private FilterAttachments.EnumAttachmentFilter m_atachmentFilterType = EnumAttachmentFilter.Any;

		/// <summary>
		/// Null until assigned, both for the filename collection and the size description below.
		/// </summary>
		private AttachmentsFilenamesCollectionsArray m_filenameCollection;

		private AttachmentsSizeDesc m_sizeDesc;

        private int m_count = 0;

		public FilterAttachments()
		{
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public FilterAttachments.EnumAttachmentFilter AtachmentFilterType
		{
			get
			{
				return this.m_atachmentFilterType;
			}
			set
			{
				this.m_atachmentFilterType = value;
			}
		}		

		[System.Runtime.Serialization.DataMemberAttribute()]
		public AttachmentsFilenamesCollectionsArray FilenameCollection
		{
			get { return m_filenameCollection; }
			set { m_filenameCollection = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public AttachmentsSizeDesc SizeDesc
		{
			get { return m_sizeDesc; }
			set { m_sizeDesc = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public int Count
		{
			get { return m_count; }
			set { m_count = value; }
		}

        #region IValidatableFilter Members

        public override Boolean IsValid()
        {
            return true;
        }

        #endregion
		/// <summary>
		/// Members are stored by name, so renaming one breaks stored rules. Values run from None as
		/// 0 to SpecificCount as 4.
		/// </summary>
		public enum EnumAttachmentFilter
		{			
			None,
			Any,
			ByFileType, 
			ByFileSize,
			SpecificCount
     	}				
	}
}
