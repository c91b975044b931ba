// Stand-in for the Java class com.google.mms.pdu.PduHeaders: the header fields of one PDU, by field code (OMA-MMS-ENC 7.3).
using Java.Interop;

namespace Com.Google.Mms.JavaSide.Pdu
{
	[JavaClass ("com/google/mms/pdu/PduHeaders")]
	public class PduHeaders
	{
		// Field codes, as on the wire (the assigned number with the high bit set).
		public const int Bcc = 0x81;
		public const int Cc = 0x82;
		public const int ContentLocation = 0x83;
		public const int ContentType = 0x84;
		public const int Date = 0x85;
		public const int DeliveryTime = 0x87;
		public const int Expiry = 0x88;
		public const int From = 0x89;
		public const int MessageClass = 0x8A;
		public const int MessageId = 0x8B;
		public const int MessageType = 0x8C;
		public const int MmsVersion = 0x8D;
		public const int MessageSize = 0x8E;
		public const int ResponseText = 0x93;
		public const int Subject = 0x96;
		public const int To = 0x97;
		public const int TransactionId = 0x98;
		public const int RetrieveText = 0x9A;

		// X-Mms-Message-Type values.
		public const int MessageTypeSendReq = 0x80;
		public const int MessageTypeNotificationInd = 0x82;
		public const int MessageTypeRetrieveConf = 0x84;

		/// <summary>MMS 1.2: major version in the high three bits, minor in the low four.</summary>
		public const int CurrentMmsVersion = 0x12;

		public const int FromAddressPresentToken = 0x80;
		public const int FromInsertAddressToken = 0x81;
		public const string FromInsertAddressTokenStr = "insert-address-token";
		public const int ValueAbsoluteToken = 0x80;
		public const int ValueRelativeToken = 0x81;

		/// <summary>The X-Mms-Message-Class identifiers, coded from 0x80 on.</summary>
		public static readonly string[] MessageClasses = { "personal", "advertisement", "informational", "auto" };

		readonly SortedDictionary<int, object> values = new SortedDictionary<int, object> ();

		/// <summary>The fields set, in field code order: an int octet, a long, text bytes, an EncodedStringValue, or a list of them (To, Cc, Bcc).</summary>
		public IReadOnlyDictionary<int, object> Fields => values;

		public int GetOctet (int field) => values.TryGetValue (field, out var value) ? (int) value : 0;

		public void SetOctet (int value, int field) => values [field] = value;

		public long GetLongInteger (int field) => values.TryGetValue (field, out var value) ? (long) value : -1;

		public void SetLongInteger (long value, int field) => values [field] = value;

		public byte[]? GetTextString (int field) => values.TryGetValue (field, out var value) ? (byte[]) value : null;

		public void SetTextString (byte[] value, int field) => values [field] = value;

		public EncodedStringValue? GetEncodedStringValue (int field) => values.TryGetValue (field, out var value) ? (EncodedStringValue) value : null;

		public void SetEncodedStringValue (EncodedStringValue value, int field) => values [field] = value;

		public EncodedStringValue[]? GetEncodedStringValues (int field) => values.TryGetValue (field, out var value) ? ((List<EncodedStringValue>) value).ToArray () : null;

		public void AppendEncodedStringValue (EncodedStringValue value, int field)
		{
			if (!values.TryGetValue (field, out var list))
				values [field] = list = new List<EncodedStringValue> ();
			((List<EncodedStringValue>) list).Add (value);
		}
	}
}
