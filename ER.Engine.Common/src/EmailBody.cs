/*
 * Data contract holding a message body as raw bytes plus the code page needed to turn them back
 * into text. It can be built from a stream, a byte array, a string or a message body interface.
 * Text decodes Payload with Encoding.GetEncoding(CodePage), so it needs a non-null Payload and a
 * code page the runtime can resolve.
 */
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.Text;

namespace ER.Engine.Common
{
	using global::Common;
	using C2Common; 

	[DataContract (Namespace = "http://www.calnelia.com")]
	public class EmailBody
	{
		[DataMember]
		public EnumMailFormat Format {get;set;}

		[DataMember]
		public int CodePage {get;set;}

		[DataMember]
		public byte[] Payload {get;set;}

		/// <summary>
		/// Default is plain text, the ASCII code page (20127) and no payload, so Text throws until
		/// Payload is set.
		/// </summary>
		public EmailBody()
		{
			Format = EnumMailFormat.PlainText;
			CodePage = Encoding.ASCII.CodePage;
			Payload = null;
		}

		public EmailBody(Stream stream, EnumMailFormat format, Encoding encoding)
		{
			Format = format;
			CodePage = encoding.CodePage;
			Payload = stream.GetAsArray();
		}

		/// <summary>
		/// Stores the caller's array itself, not a copy.
		/// </summary>
		public EmailBody(byte[] payload, EnumMailFormat format, Encoding encoding)
		{
			Format = format;
			CodePage = encoding.CodePage;
			Payload = payload;
		}

		/// <summary>
		/// Records the encoding's code page so Text round-trips the string. For example, "é" under
		/// UTF-8 (code page 65001) is stored as two bytes and decoded back to one character.
		/// </summary>
		public EmailBody(string strText, EnumMailFormat format, Encoding encoding)
		{
			Format = format;
			CodePage = encoding.CodePage;
			Payload = encoding.GetBytes(strText);
		}

		internal EmailBody(IMessageBody body)
		{
			Format   = body.Format;
			CodePage = body.EncodingFormat.CodePage;
			Payload  = body.Payload;
		}    

		public string Text
		{
			get {return  Encoding.GetEncoding(CodePage).GetString(Payload);}
		}
	}
}
