/*
 * Describes an original recipient placeholder with no settings of its own. It is simple and
 * appears in the three text mail formats.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Common;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderOriginalRecipient : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Original recipient";
            }
        }

        /// <summary>
        /// The clone is a new instance with ID 0, so the number in Tag is dropped: ID 5 here gives
        /// {Original recipient 5}, while the clone gives {Original recipient}.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderOriginalRecipient();
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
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
