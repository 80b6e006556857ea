/*
 * Rule action with no settings of its own: it supplies a resource display name, a fixed one-part
 * description and an identity string. The ID starts as a new GUID per instance and, unlike in most
 * sibling actions, is a data member, so it is written out. It can be replaced through the setter
 * or SetNewIDAfterClone.
 */
using System;
using System.Runtime.Serialization;
using ER.Shared.Settings;
using Common;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionBlockMessage : IDirtyIndicatorHost, IRuleActionDesc
	{
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private string m_strID = Guid.NewGuid().ToString();

		public ActionBlockMessage()
		{
		}


		#region properties

		#region DisplayName
		public string DisplayName
		{
			get { return Settings.Properties.Resources.IDS_ACTION_NAME_BLOCK_MESSAGE; }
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
		public CDescription Description
		{
			get
			{
				// A new description object is built on every read, so no instance is shared
				// between callers.
				CDescription DescriptionCurrentAction = new CDescription();
				DescriptionCurrentAction.Add(new CDescriptionPartText("Block message"));
				return DescriptionCurrentAction;
			}
		}
		[DataMember]
		public string ID
		{
			get
			{
				return m_strID;
			}
			set
			{
				m_strID = value;
			}
		}
		#endregion
		#endregion DirtyIndicator


		#endregion properties

		#region public methods
		public void SetNewIDAfterClone(string newID)
		{
			m_strID = newID;
		}

		#endregion public methods
	}
}
