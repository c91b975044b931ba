// Stand-in for Android.Telephony.SmsMessage: one received SMS part, read from the PDU the device's radio made for it.
using System.Text;

namespace Android.Telephony
{
	public sealed class SmsMessage : Java.Lang.Object
	{
		SmsMessage (string originatingAddress, string messageBody)
		{
			DisplayOriginatingAddress = originatingAddress;
			DisplayMessageBody = messageBody;
		}

		public string DisplayOriginatingAddress { get; }

		public string DisplayMessageBody { get; }

		/// <summary>The device's PDU of one part: the sender's address and the text, in UTF-8, each after its 2-byte length.</summary>
		internal static byte [] ToPdu (string originatingAddress, string messageBody)
		{
			var pdu = new List<byte> ();
			foreach (var field in new [] { originatingAddress, messageBody }) {
				var bytes = Encoding.UTF8.GetBytes (field);
				pdu.Add ((byte) (bytes.Length >> 8));
				pdu.Add ((byte) bytes.Length);
				pdu.AddRange (bytes);
			}
			return pdu.ToArray ();
		}

		internal static SmsMessage FromPdu (byte [] pdu)
		{
			var fields = new string [2];
			for (int i = 0, offset = 0; i < fields.Length; i++) {
				var length = pdu [offset] << 8 | pdu [offset + 1];
				fields [i] = Encoding.UTF8.GetString (pdu, offset + 2, length);
				offset += 2 + length;
			}
			return new SmsMessage (fields [0], fields [1]);
		}
	}
}
