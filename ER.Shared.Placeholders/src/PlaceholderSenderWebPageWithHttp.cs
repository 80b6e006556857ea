/*
 * Describes the sender web-page placeholder, which HTML, plain-text and RTF bodies all accept and
 * which is not complex. It holds no settings of its own.
 */
using System;
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    /// <summary>
    /// The sender's web page address, with the http:// prefix added when it lacks one.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderSenderWebPageWithHttp : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Web page with http";
            }
        }

        /// <summary>
        /// With no state to carry over, a fresh instance is a complete copy.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderSenderWebPageWithHttp();
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
            // The three formats the composition executors produce return true; any other format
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
        /// Hidden from property browsing; false marks the placeholder as simple text, not complex
        /// markup.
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
