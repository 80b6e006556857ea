/*
 * Rule action that removes a configured list of keywords. The keyword container is a data member
 * and is restored to an empty container after deserialization if the stream lacked it. When an
 * indicator is assigned, the container receives the same one as the action. Description joins
 * every keyword into one linked text, and the ID is a per-instance GUID that can be replaced after
 * cloning.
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
	public class ActionRemoveKeyword : IRuleActionDesc, IDirtyIndicatorHost
	{
		private string m_strID = Guid.NewGuid().ToString();
		// fields
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		private KeywordDescContainer m_keywords = new KeywordDescContainer();

		public ActionRemoveKeyword()
		{
		}


		#region properties
		#region Keywords
		[DataMember]
		public KeywordDescContainer Keywords
		{
			get { return m_keywords; }
			set { m_keywords = value; }
		}
		#endregion Keywords

		//-start-added for backward compitability
		#region AfterDeserialized
		[OnDeserialized]
		private void AfterDeserialized(StreamingContext context)
		{
			// Constructors and initializers do not run during data-contract deserialization, so
			// without this, Description and the DirtyIndicator setter would dereference null.
			if (m_keywords == null)
			{
				m_keywords = new KeywordDescContainer();
			}

		}
		#endregion
		//-end-added for backward compitability



		#region DisplayName
		public string DisplayName
		{
			get { return Settings.Properties.Resources.IDS_ACTION_NAME_REMOVE_KEYWORDS; }
		}
		#endregion DisplayName
		#region Description
		public CDescription Description
		{
			get
			{
				CDescription DescriptionCurrentAction = new CDescription();
				DescriptionCurrentAction.Add(new CDescriptionPartText("Remove keywords"));
				StringBuilder sbKeywords = new StringBuilder();
				// All keywords are listed with no filtering, separated by "; ". Keywords "a" and
				// "b" give "a; b", and an empty container gives an empty link.
				foreach (KeywordDesc kw in m_keywords)
				{
					if (sbKeywords.Length>0)
					{
						sbKeywords.Append("; ");
					}
					sbKeywords.Append(kw.Keyword);
				}
				DescriptionCurrentAction.Add(new CDescriptionPartLink(sbKeywords.ToString(), this));
				return DescriptionCurrentAction;
			}
		}
		#endregion Description
		#region ID
		public string ID
		{
			get
			{
				return m_strID;
			}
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
				// The container gets the same indicator object, so the container and the action
				// report through one indicator.
				m_keywords.DirtyIndicator = value;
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
