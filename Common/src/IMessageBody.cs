using System.Text;

namespace Common
{
    /// <summary>
    /// A message body: its format, the encoding of its bytes, the bytes and their text.
    /// </summary>
    public interface IMessageBody
    {
        EnumMailFormat Format { get; }

        Encoding EncodingFormat { get; }

        byte[] Payload { get; }

        string Text { get; }
    }

    /// <summary>
    /// The From, To and Cc header fields, the lists as ';'-separated addresses.
    /// </summary>
    public interface IMessageAddressFields
    {
        string From { get; }

        string To { get; }

        string Cc { get; }
    }
}
