/*
 * Describes the unique-number placeholder, which all three body formats accept and which is not
 * complex. Its one setting, Formatting, sets the casing of the inserted text and is kept by Clone.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    /// <summary>
    /// A number unique to each processed message.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderUniqueNumber : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Unique number";
            }
        }

        public override IPlaceholderDesc Clone()
        {
            // Formatting is the only state, so copying it makes the clone equal; otherwise it
            // would revert to None.
            return new PlaceholderUniqueNumber { Formatting = Formatting };
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
            // HTML, plain text and RTF return true; any other value returns false.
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
        /// DataMember keeps the casing setting through data contract serialization.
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
