using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Settings.Security
{
    /// <summary>
    /// A rule's ID and name, listed with the security settings so rights can name their rules.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class RuleSimpleDesc
    {
        public RuleSimpleDesc(string strID, string strName)
        {
            ID = strID;
            Name = strName;
        }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class RuleSimpleDescCollection : List<RuleSimpleDesc>
    {
    }
}
