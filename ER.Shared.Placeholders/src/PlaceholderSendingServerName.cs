/*
 * Describes the sending-server-name placeholder, which all three body formats accept. Its one
 * setting, Formatting, chooses the casing of the inserted name, and Clone carries it over.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    /// <summary>
    /// The name of the server that processes the message.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderSendingServerName : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Sending server name";
            }
        }

        public override IPlaceholderDesc Clone()
        {
            // Formatting is copied because it is the only state; without it a clone would fall
            // back to None, the enum's default value.
            return new PlaceholderSendingServerName { Formatting = Formatting };
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
            // HTML, plain text and RTF return true; any other format value returns false.
            switch (format)
            {
                case EnumMailFormat.HighlyFormatted:
                case EnumMailFormat.PlainText:
                case EnumMailFormat.RichText:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// DataMember keeps the casing choice when the placeholder is serialized by data contract.
        /// </summary>
        [DataMember]
        public EnumTextualPlaceholderFormatting Formatting { get; set; }

        [Browsable(false)]
        public override bool IsComplex
        {
            get
            {
                return false;
            }
        }
    }
}
