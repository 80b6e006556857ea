/*
 * Describes a current date and time placeholder whose one setting is a format string, defaulting
 * to month/day/year. It is complex and appears in the three text mail formats. Clone copies the
 * format and the ID, so the copy produces the same numbered tag.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Common;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]    
    public class PlaceholderDateTime : PlaceholderBase
    {
        public enum Props
        {
            Format,
        }

        /// <summary>
        /// An instance built by the constructor holds MM/dd/yyyy rather than this initializer's
        /// empty string.
        /// </summary>
        private String m_format = String.Empty;

        public PlaceholderDateTime()
        {
            m_format = "MM/dd/yyyy";
        }

        /// <summary>
        /// The value is not checked here, so any string, including null, is stored as given.
        /// </summary>
        [DataMember]
        public String Format
        {
            get { return m_format; }
            set { m_format = value; }
        }

        public override IPlaceholderDesc Clone()
        {
            PlaceholderDateTime cln = new PlaceholderDateTime();
            cln.Format = Format;
            cln.ID = ID;
            return cln;
        }

        public override string DisplayName
        {
            get
            {
                return "Current Date/Time";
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
