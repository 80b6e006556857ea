/*
 * Rule action that rewrites a message subject from a text template. The constructor seeds the
 * template by registering the original-subject placeholder and making its tag the whole content,
 * so a fresh action starts from a template holding just that tag. Description is a three-part
 * sentence whose middle word links to this action. The ID is a per-instance GUID that can be
 * replaced after cloning.
 */
using System;
using System.Runtime.Serialization;
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using ER.Shared.Settings.Disclaimers;
using Common;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionModifySubject : IRuleActionDesc, IDirtyIndicatorHost
	{
		private string m_strID = Guid.NewGuid().ToString();
		// fields
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private TemplateText m_template = new TemplateText();
		// list of placeholders that can be present in the subject.
		// when parsing use m_template.placeholders since this object is localized
		private PlaceholdersCollection m_placeholdersContainerSubject = new PlaceholdersCollection();
		public ActionModifySubject()
		{
			// The placeholder is registered and its tag inserted together, so the starting content
			// names only a placeholder the collection holds.
			PlaceholderOriginalSubject original = new PlaceholderOriginalSubject();
			this.m_template.Placeholders.Add(original);
			this.m_template.Content = original.Tag;
		}


		#region properties
		#region Template
		[DataMember]
		public TemplateText Template
		{
			get { return m_template; }
			set{ m_template = value;}
		}
		#endregion Template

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
		public CDescription Description
		{
			get
			{
				// Built anew on each read; the link text is fixed and does not reflect the
				// template content.
				CDescription DescriptionCurrentAction = new CDescription();
				DescriptionCurrentAction.Add(new CDescriptionPartText("Modify subject using"));
				DescriptionCurrentAction.Add(new CDescriptionPartLink("defined", this));
				DescriptionCurrentAction.Add(new CDescriptionPartText("template"));
				return DescriptionCurrentAction;
			}
		}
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
		#region DisplayName
		public string DisplayName
		{
			get { return Settings.Properties.Resources.IDS_ACTION_NAME_MODIFY_SUBJECT; }
		}
		#endregion DisplayName
		#endregion
	}
}
