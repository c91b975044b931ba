// Stand-in for the Java class com.google.mms.pdu.PduComposer: encodes a PDU's headers and multipart body (OMA-MMS-ENC over WAP-230 WSP encoding).
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/PduComposer")]
	public class PduComposer
	{
		static readonly int[] leadingFields = { PduHeaders.MessageType, PduHeaders.TransactionId, PduHeaders.MmsVersion };
		static readonly Regex phoneNumber = new Regex (@"^\+?[0-9][0-9.\-]*$");

		readonly GenericPdu pdu;
		MemoryStream message = new MemoryStream ();

		[JavaMember ("(Lcom/google/mms/pdu/GenericPdu;)V")]
		public PduComposer (GenericPdu pdu)
		{
			this.pdu = pdu;
		}

		/// <summary>
		/// The PDU's octets: X-Mms-Message-Type, X-Mms-Transaction-ID and X-Mms-MMS-Version first, the
		/// other fields in field code order, then for a multimedia message Content-Type and the body.
		/// Any message type is composed, so the device can build what a carrier sends as well.
		/// </summary>
		[JavaMember ("make.()[B")]
		public byte[] Make ()
		{
			message = new MemoryStream ();
			var fields = pdu.Headers.Fields;
			foreach (int field in leadingFields)
				if (fields.TryGetValue (field, out var value))
					AppendHeader (field, value);
			foreach (var (field, value) in fields)
				if (Array.IndexOf (leadingFields, field) < 0 && field != PduHeaders.ContentType)
					AppendHeader (field, value);
			if (pdu is MultimediaMessagePdu multimedia)
				AppendBody (pdu.Headers.GetTextString (PduHeaders.ContentType) ?? Encoding.ASCII.GetBytes ("application/vnd.wap.multipart.mixed"), multimedia.GetBody () ?? new PduBody ());
			return message.ToArray ();
		}

		void AppendHeader (int field, object value)
		{
			if (value is List<EncodedStringValue> addresses) {
				// To, Cc and Bcc: a field for each address.
				foreach (var address in addresses) {
					AppendOctet (field);
					AppendEncodedString (WithAddressType (address));
				}
				return;
			}
			AppendOctet (field);
			switch (value) {
			case int octet:
				// The MMS version is a Short-integer; the other one-octet fields have their values from 0x80 on.
				AppendOctet (octet | 0x80);
				break;
			case long time when field == PduHeaders.Expiry || field == PduHeaders.DeliveryTime:
				AppendValueLengthOf (() => {
					AppendOctet (PduHeaders.ValueAbsoluteToken);
					AppendLongInteger (time);
				});
				break;
			case long number:
				AppendLongInteger (number);
				break;
			case EncodedStringValue from when field == PduHeaders.From:
				AppendValueLengthOf (() => {
					if (from.GetString () == PduHeaders.FromInsertAddressTokenStr) {
						AppendOctet (PduHeaders.FromInsertAddressToken);
					} else {
						AppendOctet (PduHeaders.FromAddressPresentToken);
						AppendEncodedString (WithAddressType (from));
					}
				});
				break;
			case EncodedStringValue text:
				AppendEncodedString (text);
				break;
			case byte[] text when field == PduHeaders.MessageClass:
				int index = Array.IndexOf (PduHeaders.MessageClasses, Encoding.ASCII.GetString (text));
				if (index >= 0)
					AppendOctet (0x80 + index);
				else
					AppendTextString (text);
				break;
			case byte[] text:
				AppendTextString (text);
				break;
			}
		}

		/// <summary>An address with its type as the wire carries it: a phone number gets "/TYPE=PLMN"; others stay as they are.</summary>
		static EncodedStringValue WithAddressType (EncodedStringValue address)
		{
			if (!phoneNumber.IsMatch (address.GetString ()))
				return address;
			return new EncodedStringValue (address.GetCharacterSet (), [.. address.GetTextString (), .. "/TYPE=PLMN"u8]);
		}

		/// <summary>
		/// Content-Type, then the multipart body (WAP-230 8.5). A multipart/related body names the content
		/// type of its root, the first part.
		/// </summary>
		void AppendBody (byte[] contentType, PduBody body)
		{
			AppendOctet (PduHeaders.ContentType);
			AppendValueLengthOf (() => {
				AppendMediaType (contentType);
				if (Encoding.ASCII.GetString (contentType) == "application/vnd.wap.multipart.related" && body.GetPartsNum () > 0 && body.GetPart (0).GetContentType () is byte[] rootType) {
					AppendOctet (PduPart.PCtMrType);
					AppendMediaType (rootType);
				}
			});
			AppendUintvarInteger (body.GetPartsNum ());
			for (int i = 0; i < body.GetPartsNum (); i++)
				AppendPart (body.GetPart (i));
		}

		/// <summary>
		/// One multipart entry: the lengths of its headers and data, its Content-Type (with charset and
		/// name), Content-ID, Content-Location and, for a part with a filename, Content-Disposition; then its data.
		/// </summary>
		void AppendPart (PduPart part)
		{
			var contentType = part.GetContentType () ?? throw new InvalidOperationException ("A part has no content type.");
			var headers = Buffer (() => {
				AppendValueLengthOf (() => {
					AppendMediaType (contentType);
					// A text part without a charset is in UTF-8, as EncodedStringValue makes its bytes.
					int charset = part.GetCharset ();
					if (charset == 0 && Encoding.ASCII.GetString (contentType).StartsWith ("text/", StringComparison.OrdinalIgnoreCase))
						charset = CharacterSets.Utf8;
					if (charset != 0) {
						AppendOctet (PduPart.PCharset);
						AppendIntegerValue (charset);
					}
					if ((part.GetName () ?? part.GetFilename () ?? part.GetContentLocation ()) is byte[] name) {
						AppendOctet (PduPart.PDepName);
						AppendTextString (name);
					}
				});
				if (part.GetContentId () is byte[] contentId) {
					AppendOctet (PduPart.PContentId);
					AppendQuotedString (contentId);
				}
				if (part.GetContentLocation () is byte[] contentLocation) {
					AppendOctet (PduPart.PContentLocation);
					AppendTextString (contentLocation);
				}
				if (part.GetFilename () is byte[] filename) {
					AppendOctet (PduPart.PDepContentDisposition);
					AppendValueLengthOf (() => {
						AppendOctet (PduPart.PDispositionAttachment);
						AppendOctet (PduPart.PDepFilename);
						AppendTextString (filename);
					});
				}
			});
			var data = part.GetData () ?? Array.Empty<byte> ();
			AppendUintvarInteger (headers.Length);
			AppendUintvarInteger (data.Length);
			message.Write (headers);
			message.Write (data);
		}

		/// <summary>Well-known-media as a Short-integer when the type has a code, else Extension-media text.</summary>
		void AppendMediaType (byte[] type)
		{
			var name = Encoding.ASCII.GetString (type);
			int code = Array.FindIndex (PduContentTypes.ContentTypes, known => known.Equals (name, StringComparison.OrdinalIgnoreCase));
			if (code >= 0)
				AppendShortInteger (code);
			else
				AppendTextString (type);
		}

		/// <summary>Encoded-string-value: Value-length, Char-set and Text-string.</summary>
		void AppendEncodedString (EncodedStringValue value)
		{
			AppendValueLengthOf (() => {
				AppendIntegerValue (value.GetCharacterSet ());
				AppendTextString (value.GetTextString ());
			});
		}

		/// <summary>Text-string: a Quote before text starting at 0x80 or above, the text and End-of-string.</summary>
		void AppendTextString (byte[] text)
		{
			if (text.Length > 0 && text [0] >= 0x80)
				AppendOctet (127);
			message.Write (text);
			AppendOctet (0);
		}

		void AppendQuotedString (byte[] text)
		{
			AppendOctet ('"');
			message.Write (text);
			AppendOctet (0);
		}

		void AppendIntegerValue (long value)
		{
			if (value < 0x80)
				AppendShortInteger ((int) value);
			else
				AppendLongInteger (value);
		}

		void AppendShortInteger (int value) => AppendOctet (value | 0x80);

		/// <summary>Long-integer: a Short-length, then the value's octets, most significant first.</summary>
		void AppendLongInteger (long value)
		{
			var octets = new List<byte> ();
			do {
				octets.Insert (0, (byte) value);
				value >>= 8;
			} while (value != 0);
			AppendOctet (octets.Count);
			message.Write (octets.ToArray ());
		}

		/// <summary>Uintvar: seven bits an octet, most significant first; the high bit is set on all octets but the last.</summary>
		void AppendUintvarInteger (long value)
		{
			int shift = 0;
			while (shift < 63 && value >> (shift + 7) != 0)
				shift += 7;
			for (; shift > 0; shift -= 7)
				AppendOctet ((int) (value >> shift) & 0x7F | 0x80);
			AppendOctet ((int) value & 0x7F);
		}

		/// <summary>Value-length: a Short-length up to 30, else Length-quote (31) and a Uintvar.</summary>
		void AppendValueLength (long length)
		{
			if (length < 31) {
				AppendOctet ((int) length);
			} else {
				AppendOctet (31);
				AppendUintvarInteger (length);
			}
		}

		/// <summary>What write appends, preceded by its Value-length.</summary>
		void AppendValueLengthOf (Action write)
		{
			var value = Buffer (write);
			AppendValueLength (value.Length);
			message.Write (value);
		}

		/// <summary>The octets write appends, kept apart from the message.</summary>
		byte[] Buffer (Action write)
		{
			var outer = message;
			message = new MemoryStream ();
			try {
				write ();
				return message.ToArray ();
			} finally {
				message = outer;
			}
		}

		void AppendOctet (int octet) => message.WriteByte ((byte) octet);
	}
}
