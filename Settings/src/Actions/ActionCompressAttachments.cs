/*
 * Rule action holding settings for compressing attachments: a size threshold and a list of
 * extensions exempt from compression, preset to four image formats. Both are data members whose
 * setters raise the dirty flag. Description renders the threshold as a linked, formatted file
 * size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ER.Shared.Settings;
using Common;
using C2Common;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionCompressAttachments : IDirtyIndicatorHost, IRuleActionDesc
	{
		// fields
		private string[] m_listExceptions;
		private string m_strID = Guid.NewGuid().ToString();      
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		/// <summary>
		/// The default threshold is 1048576, which is 1024 × 1024.
		/// </summary>
		private double m_iCompressionTreshold = (double)1048576;

		public ActionCompressAttachments()
		{
			List<string> listExceptions = new List<string>();
			listExceptions.Add("jpg");
			listExceptions.Add("gif");
			listExceptions.Add("png");
			listExceptions.Add("jpeg");
			this.m_listExceptions = listExceptions.ToArray();

		}


		#region properties

		#region Exceptions
		[DataMember]
		public string[] Exceptions
		{
			get
			{
				// Null can come through the setter or from a stream lacking the member; an empty
				// array lets callers loop without a null check.
				if (m_listExceptions == null) return new string[0];
				return m_listExceptions;
			}
			set
			{
				m_listExceptions = value;
				// The indicator can be null here: data-contract deserialization calls this setter
				// without running field initializers, so the check keeps loading from throwing.
				if (m_dirtyIndicator != null)
				{
					m_dirtyIndicator.IsDirty = true;
				}
			}
		}
		#endregion Exceptions
		[DataMember]
		public double CompressionTreshold
		{
			get
			{
				return m_iCompressionTreshold;
			}
			set
			{
				m_iCompressionTreshold = value;
				if (m_dirtyIndicator != null)
				{
					m_dirtyIndicator.IsDirty = true;
				}
			}

		}
		#region DisplayName
		public string DisplayName
		{
			get { return Settings.Properties.Resources.IDS_ACTION_NAME_COMPRESS_ATTACHMENTS; }
		}
		#endregion DisplayName
		public CDescription Description
		{
			get
			{
				CDescription description = new CDescription();

				description.Add(new CDescriptionPartText("Compress attachments bigger than"));

				// The fs format spec hands the threshold to the file-size provider, and the result
				// becomes a link bound to this action.
				string compressionSize =
					string.Format(new CFileSizeFormatProvider(true),
						"{0:fs}",
						this.m_iCompressionTreshold);
				description.Add(new CDescriptionPartLink(compressionSize, this));
				
				return description;
			}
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
		#endregion DirtyIndicator
		#region ID
		public string ID
		{
			get
			{
				return m_strID;
			}
		}
		#endregion
		#endregion properties

		#region public methods
		#region SetNewIDAfterClone
		public void SetNewIDAfterClone(string newID)
		{
			m_strID = newID;
		}
		#endregion
		#endregion public methods
	}
}
