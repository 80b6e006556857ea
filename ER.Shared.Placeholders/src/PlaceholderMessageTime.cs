/*
 * Describes a message date placeholder whose one setting is a format string, defaulting to a date
 * plus hour and minute. It is complex, appears in the three text mail formats, and its clone
 * copies the format and the ID.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Common;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]    
    public class PlaceholderMessageTime : PlaceholderBase
    {
        public enum Props
        {
            Format,
        }

        private String m_format = String.Empty;

        public PlaceholderMessageTime()
        {
            // This replaces the initializer's empty string, so a constructed instance starts with
            // MM/dd/yyyy hh:mm.
            m_format = "MM/dd/yyyy hh:mm";
        }

        [DataMember]
        public String Format
        {
            get { return m_format; }
            set { m_format = value; }
        }

        public override IPlaceholderDesc Clone()
        {
            PlaceholderMessageTime cln = new PlaceholderMessageTime();
            cln.Format = Format;
            // Copying the ID keeps the clone's Tag numbered the same as this one, for example
            // {Message Date 2} for ID 2.
            cln.ID = ID;
            return cln;
        }

        public override string DisplayName
        {
            get
            {
                return "Message Date";
            }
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
                return true;
            }
        }
    }
}
