using System.Runtime.Serialization;

namespace ER.Shared.Settings
{
    /// <summary>
    /// How processing goes on after a rule has run: whether later rules are still applied.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class RuleProcessingOptions
    {
        [DataMember]
        public bool StopProcessingMoreRules { get; set; }
    }
}
