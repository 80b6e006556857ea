/*
 * Produces an HTML body whose text has been passed through CHtmlHelpers.EncodeHtmlEntities, then
 * re-encoded with the source body's encoding and format. Bodies that are not HTML throw an
 * ArgumentException.
 */
using System;
using System.Text;
//
using Common;

using ER.Shared.Html;
using ER.Engine.MessageModel;

namespace ER.Engine.Processor
{
    internal class CHtmlBodyEntitiesEncoder
    {
        public CBody Proceed(CBody bodyToEntitize)
        {
            if (bodyToEntitize.Format != EnumMailFormat.HighlyFormatted)
            {
                throw new ArgumentException("HTML entities can be only added to HTML body");
            }

            string strBodyText = bodyToEntitize.Text;

            string strBodyWithEntities = CHtmlHelpers.EncodeHtmlEntities(strBodyText, false);

            byte[] arBodyData = bodyToEntitize.EncodingFormat.GetBytes(strBodyWithEntities);

            // A new CBody is returned, and the input body is left unmodified.
            return new CBody(arBodyData, bodyToEntitize.Format, bodyToEntitize.EncodingFormat);
        }
    }
}
