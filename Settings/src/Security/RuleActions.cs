/*
 * Flags enum of rule actions. Each member is a distinct power of two from 1 to 32768, so any set
 * of actions fits in one int and can be tested with a bitwise AND. All combines the sixteen
 * members into 65535 and carries no EnumMember, so it is not a named contract value.
 */
using System;
using System.Runtime.Serialization;

namespace Settings.Security
{    
    /// <remarks>Do not change the order nor delete the items</remarks>
    [DataContract(Namespace = "http://www.calnelia.com")]
    [Flags]
    public enum RuleActions
    {
        /// <summary>
        /// Stored sets are bit combinations, so changing any value here changes the meaning of sets
        /// that were already saved.
        /// </summary>
        [EnumMember]
        AddAttachment = 1,
        [EnumMember]
        AddRecipients = 2,
        [EnumMember]       
        AutoRespond = 4,
        [EnumMember]
        BlockMessage = 8,
        [EnumMember]
        CompressAttachments = 16,
        [EnumMember]
        ForceEmailFormat = 32,
        [EnumMember]
        ForwardMessage = 64,
        [EnumMember]
        ModifySubject = 128,
        [EnumMember]
        RemoveKeyword = 256,
        [EnumMember]
        RemoveSensitiveContent = 512,
        [EnumMember]
        RemoveThemesAndStationery = 1024,
        [EnumMember]
        RewriteSenderAddress = 2048,
        [EnumMember]
        StripDumpAttachments = 4096,
        [EnumMember]
        ApplyInsertDisclaimer = 8192,
        [EnumMember]
        ApplyInsertSignature = 16384,
        [EnumMember]
        ApplyFullComposition = 32768,

        /// <summary>
        /// Example: for any combination of members, value &amp; All equals value; a value of 65535
        /// means every action.
        /// </summary>
        [IgnoreDataMember]
        All = AddAttachment | AddRecipients | AutoRespond | BlockMessage | CompressAttachments |
            ForceEmailFormat | ForwardMessage | ModifySubject | RemoveKeyword | RemoveSensitiveContent |
            RemoveThemesAndStationery | RewriteSenderAddress | StripDumpAttachments | 
            ApplyInsertDisclaimer | ApplyInsertSignature | ApplyFullComposition
    }
}
