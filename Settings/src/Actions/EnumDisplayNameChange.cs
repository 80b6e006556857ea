/*
 * Data-contract enum of four display-name choices, each serialized with a fixed value from 0 to 3.
 */
using System.Runtime.Serialization;

namespace Settings.Actions
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public enum EnumDisplayNameChange
    {
        [EnumMember]rewritten = 0,
        [EnumMember]original = 1,
        [EnumMember]empty = 2,
        [EnumMember]custom = 3,
    }
}
