/*
 * Data contract describing one address on a message: its SMTP form, directory distinguished name,
 * address type, location, external flag and display-name handling. Each constructor fills a
 * different subset of these. All but the last set DisplayNameChange to original and DisplayName to
 * null. None of them sets OrginalAddress, which is filled only by the serializer or by direct
 * assignment.
 */
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	using C2Common.AD;
	using Common;
	using Settings;
	using Actions = global::Settings.Actions;
	using AD = global::Common.AD;

	[DataContract(Namespace = "http://www.calnelia.com")]
	public class EmailAddress
	{
		[DataMember]
		public string OrginalAddress { get; set; }

		[DataMember]
		public string SmtpAddress {get;set;}

		[DataMember]
		public string DistinguishedName {get;set;}

		[DataMember]
		public AD.UserAddress.EnumAddressType AddressType { get; set; }

		[DataMember]
		public AD.UserAddress.EnumUserLocation Location { get; set; }

		[DataMember]
		public bool IsExternalEmailAddress { get; set; }

		[DataMember]
		public Actions.EnumDisplayNameChange DisplayNameChange { get; set; }

		[DataMember]
		public string DisplayName { get; set; }

		public EmailAddress()
		{
		}

		/// <summary>
		/// Treats the address as internal with no directory entry: DistinguishedName is null,
		/// Location is Internal and IsExternalEmailAddress is false.
		/// </summary>
		public EmailAddress(string strStmpAddress, AD.UserAddress.EnumAddressType addressType)
		{
			SmtpAddress = strStmpAddress;
			DistinguishedName = null;
			AddressType = addressType;
			Location = AD.UserAddress.EnumUserLocation.Internal;
			IsExternalEmailAddress = false;
			DisplayNameChange = Actions.EnumDisplayNameChange.original;
			DisplayName = null;
		}

		/// <summary>
		/// Copies the directory data from a resolved AD.UserAddress, which must not be null.
		/// </summary>
		public EmailAddress(AD.UserAddress userAddress)
		{
			SmtpAddress = userAddress.SmtpAddress;
			DistinguishedName = userAddress.DistinguishedName;
			AddressType = userAddress.AddressType;
			Location = userAddress.UserLocation;
			IsExternalEmailAddress = userAddress.IsExternalEmailAddress;
			DisplayNameChange = Actions.EnumDisplayNameChange.original;
			DisplayName = null;
		}
		
		public EmailAddress(string strSmtpAddress, string strDistinguishedName, AD.UserAddress.EnumAddressType addressType, AD.UserAddress.EnumUserLocation location, bool bIsExternalEmailAddress)
		{
			SmtpAddress = strSmtpAddress;
			DistinguishedName = strDistinguishedName;
			AddressType = addressType;
			Location = location;
			IsExternalEmailAddress = bIsExternalEmailAddress;
			DisplayNameChange = Actions.EnumDisplayNameChange.original;
			DisplayName = null;
		}

		/// <summary>
		/// The only constructor that takes DisplayNameChange and DisplayName from its arguments.
		/// </summary>
		public EmailAddress(string strSmtpAddress, string strDistinguishedName, AD.UserAddress.EnumAddressType addressType, AD.UserAddress.EnumUserLocation location, bool bIsExternalEmailAddress, Actions.EnumDisplayNameChange displayNameChange, string strDisplayName)
		{
			SmtpAddress = strSmtpAddress;
			DistinguishedName = strDistinguishedName;
			AddressType = addressType;
			Location = location;
			IsExternalEmailAddress = bIsExternalEmailAddress;
			DisplayNameChange = displayNameChange;
			DisplayName = strDisplayName;
		}
	}

}
