/*
 * Sender-address rewrite action as a data contract. UseDefaultAddress, DefaultAddress and the
 * RewriteAddresses map are its only serialized values. The interface properties are not data
 * members and are skipped.
 */
using System;
using System.Runtime.Serialization;
using Common;
using ER.Shared.Settings;

namespace Legacy.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionSenderAddressRewrite : IRuleActionDesc, IDirtyIndicatorHost
	{
		#region serialized fields
		[DataMember]
		public bool UseDefaultAddress { get; set; }

		[DataMember]
		public string DefaultAddress { get; set; }

		[DataMember]
		public RewriteAddresses Addresses { get; set; }
		#endregion

		#region IRuleActionDesc Members

		public string DisplayName { get; set; }

		public string ID { get; set; }

		public CDescription Description { get; set; }
		#endregion

		#region IDirtyIndicatorHost Members

		/// <summary>
		/// This field is not a data member. Deserialization bypasses constructors and field
		/// initializers, so it is null on a deserialized instance. The DirtyIndicator property
		/// below is a separate auto-property that neither reads nor writes it.
		/// </summary>
		[NonSerialized]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
		public CDirtyIndicator DirtyIndicator { get; set; }
		#endregion

		/// <summary>
		/// The body is empty, so newID is ignored.
		/// </summary>
		public void SetNewIDAfterClone(string newID) { }
	}
}
