using System;

namespace Common
{
    /// <summary>
    /// Body format of a mail or template: plain text, RTF, HTML, or a body with both text and HTML parts.
    /// </summary>
    public enum EnumMailFormat
    {
        PlainText,
        RichText,
        HighlyFormatted,
        TextAndHtml
    }

    /// <summary>
    /// Kinds of message; a filter holds a set of them, so the values are flags.
    /// </summary>
    [Flags]
    public enum EnumMessageType
    {
        None = 0,
        Unknown = 1,
        MessageTypeMail = 2,
        Encrypted = 4,
        Type_SecureEnvelope = 8,
        Type_OpenPGP_Encrypted = 16,
        MDN = 32
    }

    /// <summary>
    /// What an auto-response does with the message it answers.
    /// </summary>
    public enum EnumOriginalMessageAction
    {
        Ignore,
        InsertAsTextInBody,
        InsertAsAttachment
    }

    /// <summary>
    /// Where a recipient stands in the header: To (main), Cc or Bcc.
    /// </summary>
    public enum EnumRecipientType
    {
        Main,
        Cc,
        Bcc
    }
}
