/*
 * Describes a placeholder for an attachment's original filename that has no settings and appears
 * in the three text mail formats. Unlike most placeholders here, it carries only the Serializable
 * attribute and no data contract.
 */
using System;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    public class PlaceholderMessageAttachmentFilename : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Original filename";
            }
        }

        /// <summary>
        /// The copy is a fresh instance with ID 0, so its Tag has no number.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderMessageAttachmentFilename();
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
