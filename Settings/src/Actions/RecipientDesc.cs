using System.Collections.Generic;
using System.Runtime.Serialization;
using Common;

namespace Settings.Actions
{
    /// <summary>
    /// A recipient an action sends to: display name, address and header type.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class RecipientDesc : IRecipientDesc
    {
        public RecipientDesc()
        {
        }

        public RecipientDesc(string strDisplayName, string strAddress, EnumRecipientType type)
        {
            DisplayName = strDisplayName;
            Address = strAddress;
            Type = type;
        }

        [DataMember]
        public virtual string DisplayName { get; set; }

        [DataMember]
        public virtual string Address { get; set; }

        [DataMember]
        public EnumRecipientType Type { get; set; }
    }

    /// <summary>
    /// Stands for the sender of the original message, whoever that is; setters ignore input.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class RecipientDescOriginalSender : RecipientDesc
    {
        static private string STR_ORIGINAL_SENDER = "{Original sender}";

        public override string DisplayName
        {
            get { return STR_ORIGINAL_SENDER; }
            set { }
        }

        public override string Address
        {
            get { return STR_ORIGINAL_SENDER; }
            set { }
        }
    }

    /// <summary>
    /// The recipients of an action.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(RecipientDescOriginalSender))]
    public class RecipientDescList : List<RecipientDesc>
    {
    }

    /// <summary>
    /// Sender address rewrites: the original address mapped to its new address and display name.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class RewriteAddresses2 : Dictionary<string, RewriteMapped>
    {
        public RewriteAddresses2() : base(System.StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
