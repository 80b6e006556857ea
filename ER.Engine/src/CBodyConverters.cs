/*
 * Converts a message body to a requested mail format. CBodyConverter picks a converter by target
 * format and hands it the body. Each converter returns the body unchanged when it already has that
 * format; otherwise it builds a new CBody holding the converted text, encoded with the source
 * body's encoding. HTML and plain text are the only supported targets, and any other target throws
 * NotImplementedException. A source format that a converter does not handle yields null.
 */
using System;
using System.IO;
using Common;
using ER.Engine.MessageModel;
using ER.Shared.Text.Rtf;
using ER.Shared.Html;
using ER.Shared.Text;

namespace ER.Engine
{
    interface IBodyConverter
    {
        IMessageBody Proceed(IMessageBody messageBody);
    }

    class CBodyConverter
    {
        public IMessageBody Proceed(IMessageBody messageBody, EnumMailFormat resultFormat)
        {
            IBodyConverter converter = GetConverter(resultFormat);
            return converter.Proceed(messageBody);
        }

        /// <summary>
        /// A new converter is created on each call; for example, a RichText target falls to the
        /// default case and throws.
        /// </summary>
        private IBodyConverter GetConverter(EnumMailFormat converterFormat)
        {
            switch (converterFormat)
            {
                case EnumMailFormat.HighlyFormatted:
                    return new CBodyConverterHtml();

                case EnumMailFormat.PlainText:
                    return new CBodyConverterPlainText();

                default:
                    throw new NotImplementedException();
            }
        }

    }
    class CBodyConverterHtml : IBodyConverter
    {
        public IMessageBody Proceed(IMessageBody messageBody)
        {
            switch (messageBody.Format)
            {
                case EnumMailFormat.HighlyFormatted:
                    return messageBody;


                case EnumMailFormat.PlainText:
                    // Plain text is HTML-escaped before it is wrapped, so characters such as < and &
                    // in it are shown as text.
                    string text = string.Format("<html><body>{0}</body></html>", System.Net.WebUtility.HtmlEncode(messageBody.Text));
                    return new CBody(new MemoryStream(messageBody.EncodingFormat.GetBytes(text)), messageBody.EncodingFormat, EnumMailFormat.HighlyFormatted);
                    
                case EnumMailFormat.RichText:
                    // RTF is parsed from the raw payload bytes rather than from Text, and the text
                    // it yields is placed inside the same html/body wrapper.
                    CRtfProcessor rtfProc = new CRtfProcessor(messageBody.Payload);
                    string rtfText = string.Format("<html><body>{0}</body></html>", rtfProc.GetText());
                    return new CBody(new MemoryStream(messageBody.EncodingFormat.GetBytes(rtfText)), messageBody.EncodingFormat, EnumMailFormat.HighlyFormatted);
            }

            // Reached for any source format not listed above, so the caller gets null instead of
            // an exception.
            return null;
        }
    }
    class CBodyConverterPlainText : IBodyConverter
    {
        public IMessageBody Proceed(IMessageBody messageBody)
        {
            switch (messageBody.Format)
            {
                case EnumMailFormat.PlainText:
                    return messageBody;


                case EnumMailFormat.RichText:
                    CRtfProcessor rtfProc = new CRtfProcessor(messageBody.Payload);
                    return new CBody(new MemoryStream(messageBody.EncodingFormat.GetBytes(rtfProc.GetText())), messageBody.EncodingFormat, EnumMailFormat.PlainText);

                case EnumMailFormat.HighlyFormatted:
                    CHtmlProcessor processor = new CHtmlProcessor();
                    // The HTML source is the body's Text, decoded with its own encoding, and the
                    // plain text that comes out is encoded back with that same encoding.
                    processor.PutHtml(messageBody.Text, true);
                    return new CBody(new MemoryStream(messageBody.EncodingFormat.GetBytes(processor.GetText())), messageBody.EncodingFormat, EnumMailFormat.PlainText);
            }

            // As in the HTML converter, an unlisted source format gives null.
            return null;
        }
    }
}
