/*
 * All values are set once, through the constructor or by DataContractSerializer, which can write
 * the private setters. ToString returns the SMTP address, so the object shows as that address
 * wherever it is turned into a string.
 */
using System.Runtime.Serialization;

namespace Common.AD
{
    /// <summary>
    /// A person's mail address with what the directory says of it: its distinguished name, the kind
    /// of address and whether the person is inside the organization.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class UserAddress
    {
        public enum EnumAddressType
        {
            Unknown,
            Smtp,
            Exchange
        }

        public enum EnumUserLocation
        {
            Unknown,
            Internal,
            External
        }

        public UserAddress(string strSmtpAddress, EnumAddressType addressType, EnumUserLocation userLocation, string strDistinguishedName, string strOriginalAddress)
        {
            SmtpAddress = strSmtpAddress;
            AddressType = addressType;
            UserLocation = userLocation;
            DistinguishedName = strDistinguishedName;
            OriginalAddress = strOriginalAddress;
        }

        [DataMember]
        public string SmtpAddress { get; private set; }

        [DataMember]
        public EnumAddressType AddressType { get; private set; }

        [DataMember]
        public EnumUserLocation UserLocation { get; private set; }

        [DataMember]
        public string DistinguishedName { get; private set; }

        [DataMember]
        public string OriginalAddress { get; private set; }

        /// <summary>
        /// Only External counts as external; both Unknown and Internal read as false.
        /// </summary>
        public bool IsExternalEmailAddress
        {
            get { return UserLocation == EnumUserLocation.External; }
        }

        public override string ToString()
        {
            return SmtpAddress;
        }
    }
}
