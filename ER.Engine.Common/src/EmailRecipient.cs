/*
 * Data contract for one recipient entry: address, display name and recipient type. It is filled
 * either by copying an IRecipientDesc or from explicit values, and that constructor takes the
 * display name before the address.
 */
using System;
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	using global::Common; 
 
	[DataContract (Namespace = "http://www.calnelia.com")]
	public class EmailRecipient
	{
		[DataMember]
		public string Address { get; set; }
	
		[DataMember]
		public string DisplayName { get; set; }

		[DataMember]
		public EnumRecipientType Type { get; set; }

		public EmailRecipient()
		{
		}

		public EmailRecipient(IRecipientDesc recipDesc)
		{
			Address = recipDesc.Address;
			DisplayName = recipDesc.DisplayName;
			Type = recipDesc.Type;
		}

		public EmailRecipient(string strDisplayName, string strAddress, EnumRecipientType type)
		{
			DisplayName = strDisplayName;
			Address = strAddress;
			Type = type;
		}
	}
}
