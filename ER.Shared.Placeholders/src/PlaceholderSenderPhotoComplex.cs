/*
 * Describes the sender-photo placeholder, which is flagged complex and allowed only in HTML
 * bodies. It has no settings, so a copy is just a new instance.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    /// <summary>
    /// The sender's photo as an image with its own markup; only HTML can hold it.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderSenderPhotoComplex : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Photo (complex)";
            }
        }

        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderSenderPhotoComplex();
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
            // Only HighlyFormatted, the format the HTML executor produces, returns true; plain
            // text, RTF and any other value return false.
            switch (format)
            {
                case EnumMailFormat.HighlyFormatted:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Browsable(false) hides the flag from property grids; true marks this placeholder as
        /// complex, unlike the textual ones.
        /// </summary>
        [Browsable(false)]
        public override bool IsComplex
        {
            get
            {
                return true;
            }
        }
    }
}
