/*
 * Describes a date and time placeholder whose display name, opaque byte data and optional
 * mail-format test come from the caller instead of being fixed. ExistInFormat asks the callback
 * when one is set and otherwise falls back to the three text formats. Clone passes the same name,
 * byte array and callback to the new instance and copies Format and ID, so the copy shares the
 * array rather than owning its own.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using C2Common;
using Common;

namespace ER.Shared.Placeholders
{
    /// <summary>
    /// Generic Date/Time placeholder
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderDateTimeGeneric : PlaceholderBase
    {
        private byte[] m_customData;
       /// <summary>
       /// This field has no DataMember, so the display name, and with it the Tag, is not part of
       /// the data contract.
       /// </summary>
       protected String m_strDisplayName;
        /// <summary>
        /// When this is null, ExistInFormat uses its built-in format list. The field has no
        /// DataMember, so the data contract does not include it.
        /// </summary>
        private Function<EnumMailFormat, Boolean> m_callbackSupportsMailFormat;


        public PlaceholderDateTimeGeneric(string strDisplayName, byte[] customData)
        {
            // m_format's initializer runs before this body, so this assignment sets the MM/dd/yyyy
            // default.
            m_format = "MM/dd/yyyy";
            m_strDisplayName = strDisplayName;
            m_customData = customData;
        }

        public PlaceholderDateTimeGeneric(string strDisplayName, byte[] customData, Function<EnumMailFormat, Boolean> callbackSupportsMailFormat)
        {
            m_format = "MM/dd/yyyy";
            m_strDisplayName = strDisplayName;
            m_customData = customData;
            m_callbackSupportsMailFormat = callbackSupportsMailFormat;
        }

        protected String m_format = String.Empty;

        [DataMember]
        public String Format
        {
            get { return m_format; }
            set { m_format = value; }
        }

        [DataMember]
        public byte[] CustomData
        {
            get { return m_customData; }
            set { m_customData = value; }
        }

        public Function<EnumMailFormat, Boolean> CallbackSupportsMailFormat
        {
            get { return m_callbackSupportsMailFormat; } 
            set { m_callbackSupportsMailFormat = value; }
        }

        public override IPlaceholderDesc Clone()
        {
            PlaceholderDateTimeGeneric cln = new PlaceholderDateTimeGeneric(m_strDisplayName, m_customData, m_callbackSupportsMailFormat);
            cln.Format = Format;
            cln.ID = ID;
            return cln;
        }

        public override string DisplayName
        {
            get
            {
                return m_strDisplayName;
            }
        }


        public override bool ExistInFormat(EnumMailFormat format)
        {
            // When a callback is set, it alone decides, so it can allow formats beyond the three
            // listed below or exclude some of them.
            if (null != m_callbackSupportsMailFormat)
                return this.m_callbackSupportsMailFormat(format);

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
