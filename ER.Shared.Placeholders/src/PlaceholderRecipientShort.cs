/*
 * Describes a recipient address placeholder that matches PlaceholderRecipientAddress member for
 * member. It has the same display name, a serialized text formatting setting, is simple, appears
 * in the three text mail formats, and its clone keeps formatting but not ID.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;
using System.Drawing.Design;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderRecipientShort : PlaceholderBase
    {
        public PlaceholderRecipientShort()
        {
            
        }
        

        /// <summary>
        /// Copies Formatting; ID is not copied, so the clone's tag has no number.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            PlaceholderRecipientShort cln = new PlaceholderRecipientShort();
            cln.Formatting = Formatting;

            return cln;
        }

        /// <summary>
        /// Because this name equals the one in PlaceholderRecipientAddress, a Tag alone cannot tell
        /// the two types apart: an unnumbered instance of either gives {Recipient Address}.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "Recipient Address";
            }
        }


        [DataMember]
        public EnumTextualPlaceholderFormatting Formatting { get; set; }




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
