/*
 * Describes an original subject placeholder with one text formatting setting, which the data
 * contract saves but property browsing hides. It is simple and appears in the three text mail
 * formats.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderOriginalSubject : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Original Subject";
            }
        }

        /// <summary>
        /// Copies Formatting; ID is not copied.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            // With ID left at 0, the clone's Tag is just {Original Subject}.
            return new PlaceholderOriginalSubject { Formatting = Formatting };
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

        /// <summary>
        /// Hidden from property grids but still serialized, so its value round-trips even though a
        /// grid does not let users edit it.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EnumTextualPlaceholderFormatting Formatting { get; set; }
    }
}
