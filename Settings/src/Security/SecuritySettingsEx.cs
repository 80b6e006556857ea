/*
 * Extends SecuritySettings with a serialized collection of rule names and repeats the member
 * KnownType list; RulesNames stays null unless it is set.
 */
using System.Runtime.Serialization;

namespace Settings.Security
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(SecurityExternalUser))]
    [KnownType(typeof(SecurityUser))]
    [KnownType(typeof(SecurityGroup))]
    public class SecuritySettingsEx: SecuritySettings
    {
        [DataMember]
        public RuleSimpleDescCollection RulesNames {get;set;}
    }
}
