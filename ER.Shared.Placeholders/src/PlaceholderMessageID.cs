/*
 * Describes a message ID placeholder whose only setting is a serialized text formatting value. It
 * is simple, appears in the three text mail formats, and its clone carries the formatting but
 * starts with ID 0.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.Drawing.Design;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderMessageID : PlaceholderBase
    {
        public PlaceholderMessageID()
        {
            
        }
        

        /// <summary>
        /// Copies Formatting; ID is not copied, so the clone's tag has no number.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            PlaceholderMessageID cln = new PlaceholderMessageID();
            cln.Formatting = Formatting;

            return cln;
        }

        public override string DisplayName
        {
            get
            {
                return "Message ID";
            }
        }

       public override bool ExistInFormat(EnumMailFormat format)
        {
            // Any format outside HighlyFormatted, PlainText and RichText returns false.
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
        /// The constructor leaves this unset, so it holds the zero value of
        /// EnumTextualPlaceholderFormatting until it is assigned or deserialized.
        /// </summary>
        [DataMember]
        public EnumTextualPlaceholderFormatting Formatting { get; set;}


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
