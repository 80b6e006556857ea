/*
 * Describes a placeholder that lists attachment filenames. A serialized mode chooses name, path or
 * both, and a serialized setting controls text formatting. It defaults to name and path, is simple
 * rather than complex, and appears in the three text mail formats.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]    
    public class PlaceholderMessageAttachmentsFilenames : PlaceholderBase
    {
        /// <summary>
        /// The Description texts give each mode a readable label for components that read
        /// DescriptionAttribute, such as property grids.
        /// </summary>
        public enum EnumMode
        {
            [Description("Only name")]
            OnlyName,
            [Description("Only path")]
            OnlyPath,
            [Description("Name and path")]
            NameAndPath
        }

        public PlaceholderMessageAttachmentsFilenames()
            : base()
        {
            // Without this line, Mode would default to OnlyName, the enum's zero value.
            Mode = EnumMode.NameAndPath;
        }

        [DataMember]
        public EnumMode Mode { get; set; }

        public override string DisplayName
        {
            get
            {
                return "Attachment filenames";
            }
        }

        /// <summary>
        /// Copies Mode and Formatting; ID is not copied.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderMessageAttachmentsFilenames { Mode = Mode, Formatting = Formatting };
        }

        /// <summary>
        /// Nothing here sets this property, so it starts at the zero value of its enum.
        /// </summary>
        [DataMember]
        public EnumTextualPlaceholderFormatting Formatting { get; set;}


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
