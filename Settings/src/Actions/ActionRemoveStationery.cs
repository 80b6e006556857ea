/*
 * Rule action with no settings that removes themes and stationery; it exposes only a resource
 * display name, a fixed one-sentence description and an identity. The fields sit at the end of the
 * class. Because the ID field is not a data member, the GUID it gets on construction is not
 * written out, and SetNewIDAfterClone overwrites it.
 */
using System;
using System.Runtime.Serialization;
using ER.Shared.Settings;
using Common;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionRemoveStationery : IRuleActionDesc, IDirtyIndicatorHost
	{
		#region DisplayName
		public string DisplayName
		{
			get { return Settings.Properties.Resources.IDS_ACTION_NAME_REMOVE_THEMES_AND_STATIONERY; }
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
				// A new description is built on each read.
				CDescription DescriptionCurrentAction = new CDescription();
				DescriptionCurrentAction.Add(new CDescriptionPartText("Remove themes and stationery."));
				return DescriptionCurrentAction;
			}
		}
		#endregion Description
		#region public methods
		#region SetNewIDAfterClone
		public void SetNewIDAfterClone(string newID)
		{
			m_strID = newID;
		}
		#endregion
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
		#endregion public methods
		// fields
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private string m_strID = Guid.NewGuid().ToString();
	}
}
