// Stand-in for Android.Provider.Telephony.Sms.Intents: reads the SMS parts of an SMS_RECEIVED broadcast from its "pdus" extra.
using Android.Content;
using Android.Telephony;

namespace Android.Provider
{
	public sealed class Telephony
	{
		Telephony () { }

		public sealed class Sms
		{
			Sms () { }

			public sealed class Intents
			{
				internal const string SmsReceivedAction = "android.provider.Telephony.SMS_RECEIVED";

				Intents () { }

				/// <summary>The device packs the PDUs into the "pdus" extra one after another, each after its 2-byte length.</summary>
				internal static byte [] PackPdus (IEnumerable<byte []> pdus)
					=> pdus.SelectMany (pdu => new [] { (byte) (pdu.Length >> 8), (byte) pdu.Length }.Concat (pdu)).ToArray ();

				public static SmsMessage []? GetMessagesFromIntent (Intent intent)
				{
					var packed = intent.GetByteArrayExtra ("pdus");
					if (packed == null)
						return null;
					var messages = new List<SmsMessage> ();
					for (int offset = 0; offset < packed.Length;) {
						var length = packed [offset] << 8 | packed [offset + 1];
						messages.Add (SmsMessage.FromPdu (packed.AsSpan (offset + 2, length).ToArray ()));
						offset += 2 + length;
					}
					return messages.ToArray ();
				}
			}
		}
	}
}
