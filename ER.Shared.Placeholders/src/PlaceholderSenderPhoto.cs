/*
 * Describes a sender photo placeholder with no settings. It is simple and exists only in the
 * HighlyFormatted mail format.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderSenderPhoto : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Photo";
            }
        }

        /// <summary>
        /// Returns a new instance with ID 0, so any number in this one's Tag is not carried over.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderSenderPhoto();
        }



        public override bool ExistInFormat(EnumMailFormat format)
        {
            // PlainText, RichText and any other value return false.
            switch (format)
            {
                case EnumMailFormat.HighlyFormatted:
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
