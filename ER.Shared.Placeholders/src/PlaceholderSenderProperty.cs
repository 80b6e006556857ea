/*
 * Describes a placeholder named after a sender property, where the name given at construction,
 * with any outer braces trimmed, serves as both PropertyName and DisplayName. It has a serialized
 * text formatting setting, is simple, and appears in the three text mail formats. Clone copies the
 * name and formatting but not the ID.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderSenderProperty : PlaceholderBase
    {
        String m_strDisplayName;

        public PlaceholderSenderProperty(String strDisplayName)
        {
            // Trim removes braces only at the ends, so "{Department}" is stored as Department and
            // Tag rebuilds {Department}; a null argument throws here.
            this.m_strDisplayName = strDisplayName.Trim('{', '}');
        }

        public override IPlaceholderDesc Clone()
        {
            PlaceholderSenderProperty cln = new PlaceholderSenderProperty(this.m_strDisplayName);
            cln.Formatting = Formatting;
            return cln;
        }

        [DataMember]
        [ReadOnly(true)]
        public String PropertyName
        {
            get
            {
                return m_strDisplayName;
            }
            // The setter stores the value as given, without trimming braces.
            set
            {
                m_strDisplayName = value;
            }
        }

        public override string DisplayName
        {
            get
            {
                return m_strDisplayName;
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
