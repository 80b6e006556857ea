/*
 * Rule action that removes sensitive content by category: a container of categories, each
 * switchable on or off, plus options for how matched text is removed. One dirty indicator is
 * shared downward. Assigning DirtyIndicator also assigns it to the categories and the options, and
 * replacing Options hooks the new object to the same indicator. After deserialization, both
 * containers are recreated if absent.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using ER.Shared.Settings;
using Common;
using Settings.Phrases;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionRemoveContent : IRuleActionDesc, IDirtyIndicatorHost
	{
		private string m_strID = Guid.NewGuid().ToString();
		// fields
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private ContentCategoryDescContainer m_phrases = new ContentCategoryDescContainer();
		private ActionRemoveContentOptions m_options = new ActionRemoveContentOptions();

		public ActionRemoveContent()
		{
		}

		#region properties
		#region Phrases
		[DataMember]
		public ContentCategoryDescContainer Phrases
		{
			get { return m_phrases; }
			set { m_phrases= value;}
		}
		#endregion Phrases
		#region Options
		[DataMember]
		public ActionRemoveContentOptions Options
		{
			get { return m_options; }
			set 
			{ 
				m_options = value;
				// Attaching the current indicator first means later edits to the new options flag
				// this action too; the assignment itself also counts as a change.
				m_options.DirtyIndicator = m_dirtyIndicator;
				if(m_dirtyIndicator != null)
				{
					m_dirtyIndicator.IsDirty = true;
				}
			}
		}
		#endregion Options
		#region OnDeserialized
		[OnDeserialized]
		public void OnDeserialized(StreamingContext context)
		{
			// Data-contract deserialization skips constructors and field initializers, so a stream
			// without these members would leave them null and Description would dereference null.
			if (m_options == null)
			{
				m_options = new ActionRemoveContentOptions();
			}
			if (m_phrases == null)
			{
				m_phrases = new ContentCategoryDescContainer();
			}
		}
		#endregion
		#region DisplayName
		public string DisplayName
		{
			get { return Settings.Properties.Resources.IDS_ACTION_NAME_REMOVE_SENSITIVE_CONTENT; }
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
				CDescription DescriptionCurrentAction = new CDescription();
				DescriptionCurrentAction.Add(new CDescriptionPartText("Remove sensitive content of category"));
				StringBuilder sbCategories = new StringBuilder();
				// Only active categories are listed, joined by "; ". With A and C active and B
				// inactive, the link text is "A; C"; with none active it is empty.
				foreach (string sCategory in m_phrases.Keys)
				{
					if (m_phrases[sCategory].Active)
					{
						if (sbCategories.Length > 0)
						{
							sbCategories.Append("; ");
						}
						sbCategories.Append(sCategory);
					}
					
				}
				DescriptionCurrentAction.Add(new CDescriptionPartLink(sbCategories.ToString(), this));
				return DescriptionCurrentAction;
			}
		}
		#endregion Description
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
				if (m_phrases != null)
				{
					m_phrases.DirtyIndicator = value;
				}
				if (m_options != null)
				{
					m_options.DirtyIndicator = value;

				}
			}

		}
		#endregion DirtyIndicator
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
