/*
 * Describes a counter placeholder whose only setting is a reset mode. It is marked complex and
 * appears in the three text mail formats. Clone copies the mode and the ID, so the copy produces
 * the same numbered tag.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Common;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]    
    public class PlaceholderCounter : PlaceholderBase
    {
        /// <summary>
        /// No constructor sets this field, so it defaults to never, the enum's zero value.
        /// </summary>
        private EnumResetMode m_resetMode;
        public enum Props
        {
            ResetMode,
        }

        public enum EnumResetMode
        {
            never = 0,
            daily,
            monthly,
            annually
        }

        public PlaceholderCounter()
        {
        }

        /// <summary>
        /// Renaming an EnumResetMode member changes what the data contract writes and reads for it.
        /// </summary>
        [DataMember]
        public EnumResetMode ResetMode
        {
            get { return m_resetMode; }
            set { m_resetMode = value; }
        }

        public override IPlaceholderDesc Clone()
        {
            PlaceholderCounter cln = new PlaceholderCounter();
            cln.ResetMode = ResetMode;
            cln.ID = ID;
            return cln;
        }
        


        public override bool ExistInFormat(EnumMailFormat format)
        {
            // Any EnumMailFormat value other than these three returns false.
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

     
        public override string DisplayName
        {
            get
            {
                return "Counter";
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
