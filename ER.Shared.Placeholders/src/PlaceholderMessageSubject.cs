/*
 * Describes a message subject placeholder with a single text formatting setting, which is
 * serialized but hidden from property browsing. It is simple and appears in the three text mail
 * formats.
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
    public class PlaceholderMessageSubject : PlaceholderBase
    {
        public PlaceholderMessageSubject()
        {


        }
        
        /// <summary>
        /// Copies Formatting; ID is not copied, so the clone's tag has no number.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderMessageSubject { Formatting = Formatting };
        }

        public override string DisplayName
        {
            get
            {
                return "Message Subject";
            }
        }

      public override bool ExistInFormat(EnumMailFormat format)
        {
            // Returns false for any other format.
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
        /// A property grid does not offer this for editing, yet DataMember still saves and restores
        /// it.
        /// </summary>
        [DataMember]
        [Browsable(false)]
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
