using System.Runtime.Serialization;

namespace ER.Shared.Settings.Filters
{
    /// <summary>
    /// User filter that matches the person's SMTP address against an address pattern
    /// (wildcards as in AddressVector).
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUserSmtpAddress : FilterUser
    {
        public FilterUserSmtpAddress()
        {
        }

        public FilterUserSmtpAddress(string strSmtpAddress, EnumPersonType personType) : base(personType)
        {
            SmtpAddress = strSmtpAddress;
        }

        [DataMember]
        public string SmtpAddress { get; set; }

        public override bool IsValid()
        {
            return !string.IsNullOrEmpty(SmtpAddress);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", PersonType, SmtpAddress);
        }
    }
}
