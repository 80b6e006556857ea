/*
 * Describes a placeholder for the sender's web page as a link, with one serialized text formatting
 * setting. It is simple and appears in the three text mail formats.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderSenderWebPageAsLink : PlaceholderBase
    {
        /// <summary>
        /// An unnumbered instance's Tag is {Web page as link}, and with ID 2 it would be {Web page
        /// as link 2}.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "Web page as link";
            }
        }

        /// <summary>
        /// Copies Formatting; ID is not copied, so the clone's tag has no number.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderSenderWebPageAsLink { Formatting = Formatting };
        }



        public override bool ExistInFormat(EnumMailFormat format)
        {
            // Any other format returns false.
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
        /// Construction leaves this unassigned, so it starts at its enum's zero value.
        /// </summary>
        [DataMember]
        public EnumTextualPlaceholderFormatting Formatting { get; set; }

        
    }
}
