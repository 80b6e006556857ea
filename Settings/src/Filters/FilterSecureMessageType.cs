using ER.Shared.Settings.Filters;
using Common;

namespace Settings.Filters
{
    /// <summary>
    /// Matches secure messages (encrypted, secure envelope, OpenPGP) of the types it holds.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com")]
    public class FilterSecureMessageType : Filter
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumMessageType Type { get; set; }

        public override bool IsValid()
        {
            return Type != EnumMessageType.None;
        }
    }
}
