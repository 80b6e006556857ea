/*
 * Describes the closing RT tag placeholder, which has no settings, is simple, and appears in the
 * three text mail formats.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderRtCloseTag : PlaceholderBase
    {
        /// <summary>
        /// With ID 0 the Tag is {/RT}, the closing counterpart of the {RT} that
        /// PlaceholderRtOpenTag produces.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "/RT";
            }
        }

        /// <summary>
        /// Returns a fresh instance with ID 0, so a numbered tag is not preserved.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderRtCloseTag();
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
