/*
 * Describes the unsubscribe-link placeholder, which HTML, plain-text and RTF bodies all accept and
 * which is not complex. It holds no settings.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    /// <summary>
    /// A link with which the recipient unsubscribes from messages of the rule.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderUnsubscribeLink : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Unsubscribe link";
            }
        }

        public override IPlaceholderDesc Clone()
        {
            // With no state to copy, a new instance is a complete clone.
            return new PlaceholderUnsubscribeLink();
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
            // Each of the three body formats the executors produce returns true; any other format
            // value returns false.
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
        /// Hidden from property browsing; false marks the placeholder as simple, not complex.
        /// </summary>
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
