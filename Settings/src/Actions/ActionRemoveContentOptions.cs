/*
 * Settings for how sensitive text is removed: a removal mode, defaulting to deleting the text, and
 * a replacement phrase, defaulting to "[removed]". Both are data members whose setters mark the
 * indicator dirty when one is present. ActionRemoveContent replaces the indicator with its own, so
 * changes here flag the whole action.
 */
using System;
using System.Runtime.Serialization;
using Common;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionRemoveContentOptions : IDirtyIndicatorHost
	{
		public enum EnumRemovalMode
		{
			modeRemoveText,
			modeReplaceWithAsterix,
			modeReplaceWithPhrase
		}
		// fields
		private EnumRemovalMode m_modeRemoval = EnumRemovalMode.modeRemoveText;
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private string m_strReplacementPhrase = "[removed]";
		public ActionRemoveContentOptions()
		{
		}


		#region properties
		#region EnumRemovalMode
		[DataMember]
		public EnumRemovalMode RemovalMode
		{
			get
			{
				return m_modeRemoval;
			}
			set 
			{ 
				m_modeRemoval = value;
				// The indicator may be null after deserialization, which skips initializers, or
				// when an owner assigns null.
				if (m_dirtyIndicator != null)
				{
					m_dirtyIndicator.IsDirty = true;
				}
					
			}
		}
		#endregion EnumRemovalMode
		#region ReplacementPhrase
		[DataMember]
		public string ReplacementPhrase
		{
			get
			{
				return m_strReplacementPhrase;
			}
			set 
			{
				m_strReplacementPhrase = value;
				if (m_dirtyIndicator != null)
				{
					m_dirtyIndicator.IsDirty = true;
				}
			}
		}
		#endregion ReplacementPhrase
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
		#endregion properties

	}
}
