/*
 * Forward-message action with the same class name and contract namespace as
 * Legacy.Actions.ActionForwardMessage, so both have the same contract identity. Its Addresses
 * member is typed AddressVector instead. Only Addresses and SubjectTemplate are serialized.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;
using Common;

namespace Legacy.ForwardMessagePre27.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionForwardMessage : IRuleActionDesc, IDirtyIndicatorHost
	{
		#region serialized fields
		/// <summary>
		/// Same member name as in the other ActionForwardMessage, but its type differs, so the
		/// class chosen decides how this element is read.
		/// </summary>
		[DataMember]
		public AddressVector Addresses { get; set; }

		[DataMember]
		public ER.Shared.Settings.Disclaimers.TemplateText SubjectTemplate { get; set; }
		#endregion

		#region IRuleActionDesc Members

		public string DisplayName { get; set; }

		public CDirtyIndicator DirtyIndicator { get; set; }

		public CDescription Description { get; set; }
		#endregion

		#region IDirtyIndicatorHost Members

		public string ID { get; set; }
		#endregion


		/// <summary>
		/// The body is empty, so newID is ignored and ID is unchanged.
		/// </summary>
		public void SetNewIDAfterClone(string newID) { }
	}
}
