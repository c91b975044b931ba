// Stand-in for the Java class com.google.mms.pdu.PduParser: decodes m-notification-ind, m-retrieve-conf and m-send-req PDUs (OMA-MMS-ENC over WAP-230 WSP encoding).
using System.IO;
using System.Text;
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/PduParser")]
	public class PduParser
	{
		readonly byte[] pduData;

		[JavaMember ("([B)V")]
		public PduParser (byte[] pduData)
		{
			this.pduData = pduData;
		}

		/// <summary>The PDU as the class of its message type; null when the bytes are malformed or of another message type.</summary>
		[JavaMember ("parse.()Lcom/google/mms/pdu/GenericPdu;")]
		public GenericPdu? Parse ()
		{
			var stream = new MemoryStream (pduData, false);
			try {
				var headers = ParseHeaders (stream);
				switch (headers.GetOctet (PduHeaders.MessageType)) {
				case PduHeaders.MessageTypeNotificationInd:
					return new NotificationInd (headers);
				case PduHeaders.MessageTypeRetrieveConf:
					return new RetrieveConf (headers, ParseParts (stream));
				case PduHeaders.MessageTypeSendReq:
					return new SendReq (headers, ParseParts (stream));
				default:
					return null;
				}
			} catch (Exception e) when (e is IOException || e is FormatException || e is ArgumentException) {
				return null;
			}
		}

		/// <summary>The header fields, up to Content-Type, which comes last and is followed by the body.</summary>
		static PduHeaders ParseHeaders (MemoryStream stream)
		{
			var headers = new PduHeaders ();
			while (stream.Position < stream.Length) {
				int field = ReadOctet (stream);
				switch (field) {
				case PduHeaders.MmsVersion:
					headers.SetOctet (ReadOctet (stream) & 0x7F, field);
					break;
				case PduHeaders.Date:
				case PduHeaders.MessageSize:
					headers.SetLongInteger (ParseLongInteger (stream), field);
					break;
				case PduHeaders.Expiry:
				case PduHeaders.DeliveryTime:
					headers.SetLongInteger (ParseTimeValue (stream), field);
					break;
				case PduHeaders.ContentLocation:
				case PduHeaders.MessageId:
				case PduHeaders.TransactionId:
					headers.SetTextString (ParseWapString (stream), field);
					break;
				case PduHeaders.MessageClass:
					headers.SetTextString (ParseMessageClass (stream), field);
					break;
				case PduHeaders.Subject:
				case PduHeaders.ResponseText:
				case PduHeaders.RetrieveText:
					headers.SetEncodedStringValue (ParseEncodedStringValue (stream), field);
					break;
				case PduHeaders.From:
					headers.SetEncodedStringValue (ParseFrom (stream), field);
					break;
				case PduHeaders.To:
				case PduHeaders.Cc:
				case PduHeaders.Bcc:
					headers.AppendEncodedStringValue (ParseAddress (stream), field);
					break;
				case PduHeaders.ContentType:
					headers.SetTextString (ParseContentType (stream, new Dictionary<int, object> ())!, field);
					return headers;
				default:
					// Fields of one octet (X-Mms-Delivery-Report, -Priority, -Status...) are kept; any other value is skipped.
					if (field >= 0x80 && PeekOctet (stream) >= 0x80) {
						headers.SetOctet (ReadOctet (stream), field);
						break;
					}
					if (field < 0x80) {
						// An application header: its name is a Token-text.
						stream.Position--;
						ParseWapString (stream);
					}
					SkipWapValue (stream);
					break;
				}
			}
			return headers;
		}

		/// <summary>From: Value-length, then Address-present-token and the address, or Insert-address-token.</summary>
		static EncodedStringValue ParseFrom (MemoryStream stream)
		{
			int length = ParseValueLength (stream);
			long end = stream.Position + length;
			var from = ReadOctet (stream) == PduHeaders.FromAddressPresentToken
				? ParseAddress (stream)
				: new EncodedStringValue (Encoding.ASCII.GetBytes (PduHeaders.FromInsertAddressTokenStr));
			stream.Position = end;
			return from;
		}

		/// <summary>An address without the type the wire carries after it ("+15551234567/TYPE=PLMN" gives "+15551234567").</summary>
		static EncodedStringValue ParseAddress (MemoryStream stream)
		{
			var address = ParseEncodedStringValue (stream);
			var text = address.GetTextString ();
			int type = text.AsSpan ().IndexOf ("/TYPE="u8);
			if (type >= 0)
				address.SetTextString (text [..type]);
			return address;
		}

		/// <summary>X-Mms-Message-Class: a Class-identifier octet or a Token-text, as text.</summary>
		static byte[] ParseMessageClass (MemoryStream stream)
		{
			if (PeekOctet (stream) < 0x80)
				return ParseWapString (stream);
			int index = ReadOctet (stream) - 0x80;
			if (index >= PduHeaders.MessageClasses.Length)
				throw new FormatException ($"Unknown X-Mms-Message-Class 0x{index + 0x80:x}.");
			return Encoding.ASCII.GetBytes (PduHeaders.MessageClasses [index]);
		}

		/// <summary>
		/// Expiry or Delivery-Time: Value-length, Absolute-token and a Date-value, or Relative-token and
		/// Delta-seconds, which is counted from now; seconds since 1970 either way.
		/// </summary>
		static long ParseTimeValue (MemoryStream stream)
		{
			int length = ParseValueLength (stream);
			long end = stream.Position + length;
			int token = ReadOctet (stream);
			long value = ParseIntegerValue (stream);
			stream.Position = end;
			return token == PduHeaders.ValueRelativeToken ? DateTimeOffset.UtcNow.ToUnixTimeSeconds () + value : value;
		}

		/// <summary>Encoded-string-value: a Text-string (in UTF-8, as the library takes it), or Value-length, Char-set and Text-string.</summary>
		static EncodedStringValue ParseEncodedStringValue (MemoryStream stream)
		{
			int first = PeekOctet (stream);
			if (first == 0 || first > 31)
				return new EncodedStringValue (ParseWapString (stream));
			int length = ParseValueLength (stream);
			long end = stream.Position + length;
			// Any-charset (0x80) reads as the Short-integer 0.
			int charset = (int) ParseIntegerValue (stream);
			var text = ParseWapString (stream);
			stream.Position = end;
			return new EncodedStringValue (charset, text);
		}

		/// <summary>The multipart body (WAP-230 8.5): the number of entries, then each entry.</summary>
		static PduBody ParseParts (MemoryStream stream)
		{
			var body = new PduBody ();
			for (int count = ParseUnsignedInt (stream); count > 0; count--)
				body.AddPart (ParsePart (stream));
			return body;
		}

		/// <summary>One multipart entry: the lengths of its headers and data, its Content-Type and other headers, then its data.</summary>
		static PduPart ParsePart (MemoryStream stream)
		{
			int headersLength = ParseUnsignedInt (stream);
			int dataLength = ParseUnsignedInt (stream);
			long headersEnd = stream.Position + headersLength;
			var part = new PduPart ();
			var parameters = new Dictionary<int, object> ();
			part.SetContentType (ParseContentType (stream, parameters));
			if (parameters.TryGetValue (PduPart.PCharset, out var charset))
				part.SetCharset ((int) charset);
			if (parameters.TryGetValue (PduPart.PName, out var name))
				part.SetName ((byte[]) name);
			if (parameters.TryGetValue (PduPart.PFilename, out var filename))
				part.SetFilename ((byte[]) filename);
			ParsePartHeaders (stream, part, headersEnd);
			stream.Position = headersEnd;
			part.SetData (ReadOctets (stream, dataLength));
			return part;
		}

		/// <summary>The headers of an entry after its Content-Type: Content-Location, Content-ID and Content-Disposition are kept.</summary>
		static void ParsePartHeaders (MemoryStream stream, PduPart part, long end)
		{
			while (stream.Position < end) {
				int header = ReadOctet (stream);
				switch (header) {
				case PduPart.PContentLocation:
					part.SetContentLocation (ParseWapString (stream));
					break;
				case PduPart.PContentId:
					part.SetContentId (ParseWapString (stream));
					break;
				case PduPart.PDepContentDisposition:
				case PduPart.PContentDisposition:
					int length = ParseValueLength (stream);
					long dispositionEnd = stream.Position + length;
					part.SetContentDisposition (ParseDisposition (stream));
					var parameters = new Dictionary<int, object> ();
					ParseContentTypeParams (stream, parameters, dispositionEnd);
					if (parameters.TryGetValue (PduPart.PFilename, out var filename))
						part.SetFilename ((byte[]) filename);
					stream.Position = dispositionEnd;
					break;
				default:
					if (header < 0x80) {
						// An application header: its name is a Token-text.
						stream.Position--;
						ParseWapString (stream);
					}
					SkipWapValue (stream);
					break;
				}
			}
		}

		/// <summary>A disposition: a well-known octet (an unknown one reads as attachment) or a Token-text.</summary>
		static byte[] ParseDisposition (MemoryStream stream)
		{
			if (PeekOctet (stream) < 0x80)
				return ParseWapString (stream);
			int index = ReadOctet (stream) - 0x80;
			return Encoding.ASCII.GetBytes (index < PduPart.Dispositions.Length ? PduPart.Dispositions [index] : "attachment");
		}

		/// <summary>
		/// Content-type-value: a Constrained-media alone, or Value-length, the media type and its
		/// parameters (charset, name and filename are kept). The type is null when its code isn't a well-known one.
		/// </summary>
		static byte[]? ParseContentType (MemoryStream stream, Dictionary<int, object> parameters)
		{
			if (PeekOctet (stream) > 31)
				return ParseMediaType (stream);
			int length = ParseValueLength (stream);
			long end = stream.Position + length;
			var type = ParseMediaType (stream);
			ParseContentTypeParams (stream, parameters, end);
			stream.Position = end;
			return type;
		}

		/// <summary>Well-known-media, an Integer-value coding a well-known type, or Extension-media, a Text-string.</summary>
		static byte[]? ParseMediaType (MemoryStream stream)
		{
			int first = PeekOctet (stream);
			if (first > 31 && first < 0x80)
				return ParseWapString (stream);
			long code = ParseIntegerValue (stream);
			return code < PduContentTypes.ContentTypes.Length ? Encoding.ASCII.GetBytes (PduContentTypes.ContentTypes [code]) : null;
		}

		/// <summary>Parameters up to end, by their well-known codes; the deprecated name and filename codes count as the current ones.</summary>
		static void ParseContentTypeParams (MemoryStream stream, Dictionary<int, object> parameters, long end)
		{
			while (stream.Position < end) {
				int first = PeekOctet (stream);
				if (first > 31 && first < 0x80) {
					// An Untyped-parameter: a Token-text and its value.
					ParseWapString (stream);
					SkipWapValue (stream);
					continue;
				}
				int code = (int) ParseIntegerValue (stream) | 0x80;
				int value = PeekOctet (stream);
				// A charset is an Integer-value (Any-charset is 0x80, the Short-integer 0); one given by name is skipped.
				if (code == PduPart.PCharset && (value >= 0x80 || value <= 30))
					parameters [code] = (int) ParseIntegerValue (stream);
				else if (code == PduPart.PName || code == PduPart.PDepName)
					parameters [PduPart.PName] = ParseWapString (stream);
				else if (code == PduPart.PFilename || code == PduPart.PDepFilename)
					parameters [PduPart.PFilename] = ParseWapString (stream);
				else
					SkipWapValue (stream);
			}
		}

		/// <summary>Skips a value by its first octet: a Value-length and that many octets, a text, or one octet.</summary>
		static void SkipWapValue (MemoryStream stream)
		{
			int first = PeekOctet (stream);
			if (first <= 31) {
				int length = ParseValueLength (stream);
				stream.Position += length;
			} else if (first < 0x80) {
				ParseWapString (stream);
			} else {
				stream.Position++;
			}
		}

		/// <summary>A Text-string, Quoted-string or Token-text: the octets up to End-of-string, without a leading Quote or quotation mark.</summary>
		static byte[] ParseWapString (MemoryStream stream)
		{
			int first = PeekOctet (stream);
			if (first == 127 || first == '"')
				stream.Position++;
			var text = new MemoryStream ();
			for (int octet; (octet = ReadOctet (stream)) != 0;)
				text.WriteByte ((byte) octet);
			return text.ToArray ();
		}

		/// <summary>Integer-value: a Short-integer (0x80 and the value) or a Long-integer.</summary>
		static long ParseIntegerValue (MemoryStream stream) => PeekOctet (stream) >= 0x80 ? ReadOctet (stream) & 0x7F : ParseLongInteger (stream);

		/// <summary>Long-integer: a Short-length, then that many octets, most significant first.</summary>
		static long ParseLongInteger (MemoryStream stream)
		{
			int count = ReadOctet (stream);
			if (count > 30)
				throw new FormatException ("Long-integer expected.");
			long value = 0;
			for (int i = 0; i < count; i++)
				value = value << 8 | (long) ReadOctet (stream);
			return value;
		}

		/// <summary>Value-length: a Short-length (0 to 30), or Length-quote (31) and a Uintvar.</summary>
		static int ParseValueLength (MemoryStream stream)
		{
			int first = ReadOctet (stream);
			if (first < 31)
				return first;
			if (first == 31)
				return ParseUnsignedInt (stream);
			throw new FormatException ("Value-length expected.");
		}

		/// <summary>Uintvar: seven bits an octet, most significant first; the high bit is set on all octets but the last.</summary>
		static int ParseUnsignedInt (MemoryStream stream)
		{
			long value = 0;
			int octet;
			do {
				octet = ReadOctet (stream);
				value = value << 7 | (long) (octet & 0x7F);
				if (value > int.MaxValue)
					throw new FormatException ("Uintvar too large.");
			} while ((octet & 0x80) != 0);
			return (int) value;
		}

		static int ReadOctet (MemoryStream stream)
		{
			int octet = stream.ReadByte ();
			return octet >= 0 ? octet : throw new EndOfStreamException ();
		}

		static int PeekOctet (MemoryStream stream)
		{
			int octet = ReadOctet (stream);
			stream.Position--;
			return octet;
		}

		static byte[] ReadOctets (MemoryStream stream, int count)
		{
			if (count > stream.Length - stream.Position)
				throw new EndOfStreamException ();
			var octets = new byte [count];
			stream.ReadExactly (octets);
			return octets;
		}
	}
}
