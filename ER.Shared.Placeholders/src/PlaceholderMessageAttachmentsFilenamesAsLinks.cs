/*
 * Describes a placeholder that renders attachment filenames as links; its one setting is a
 * serialized text formatting value. It is simple and appears in the three text mail formats.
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
    public class PlaceholderMessageAttachmentsFilenamesAsLinks : PlaceholderBase
    {
        public override string DisplayName
        {
            get { return "Attachment filenames as links"; }
        }

        /// <summary>
        /// Copies Formatting; ID is not copied.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            // Because ID stays at 0, the clone's Tag takes the bare {Attachment filenames as
            // links} form.
            return new PlaceholderMessageAttachmentsFilenamesAsLinks { Formatting = Formatting };
        }


        public override bool ExistInFormat(EnumMailFormat format)
        {
            // Any value other than these three formats returns false.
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
        /// No constructor sets this property, so new instances hold the enum's zero value.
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
