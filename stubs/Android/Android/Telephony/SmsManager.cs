// Stand-in for Android.Telephony.SmsManager: divides text as Android does, puts what is sent in the device's outbox and reports each part's status to the app's sent PendingIntent.
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Telephony
{
	public sealed class SmsManager : Java.Lang.Object
	{
		public const string ExtraMmsHttpStatus = "android.telephony.extra.MMS_HTTP_STATUS";

		/// <summary>RESULT_ERROR_NO_SERVICE: there is no SIM to send with.</summary>
		const Result ResultErrorNoService = (Result) 4;

		/// <summary>Android's default maximum MMS size, 300 KB.</summary>
		const int MaxMessageSize = 300 * 1024;

		SmsManager (int? subscriptionId) { SubscriptionId = subscriptionId; }

		/// <summary>The subscription it sends with; null for the default SIM.</summary>
		internal int? SubscriptionId { get; }

		public static SmsManager Default => new SmsManager (null);

		public static SmsManager GetSmsManagerForSubscriptionId (int subscriptionId) => new SmsManager (subscriptionId);

		public Bundle CarrierConfigValues {
			get {
				var values = new Bundle ();
				values.PutInt ("maxMessageSize", MaxMessageSize);
				return values;
			}
		}

		/// <summary>The SIM it sends with, or null when there is none.</summary>
		global::Android.Host.Device.Sim? Sim => SubscriptionId == null ? global::Android.Host.Device.Sims.FirstOrDefault ()
			: global::Android.Host.Device.Sims.FirstOrDefault (s => s.Id == SubscriptionId);

		/// <summary>
		/// Splits the text into SMS parts as Android does: with the GSM 7-bit alphabet 160 septets
		/// fit one SMS and 153 each part of a longer one (an extension character takes two and is
		/// never split); otherwise (UCS-2) 70 characters, or 67 a part, never splitting a surrogate
		/// pair.
		/// </summary>
		public IList<string> DivideMessage (string text)
		{
			var isGsm = text.All (c => GsmAlphabet.Septets (c) != 0);
			int Length (char c) => isGsm ? GsmAlphabet.Septets (c) : 1;
			var total = text.Sum (Length);
			var limit = isGsm ? (total <= 160 ? 160 : 153) : (total <= 70 ? 70 : 67);
			var parts = new List<string> ();
			for (int start = 0; start < text.Length;) {
				int end = start, size = 0;
				while (end < text.Length && size + Length (text [end]) <= limit)
					size += Length (text [end++]);
				if (end < text.Length && end > start + 1 && char.IsHighSurrogate (text [end - 1]))
					end--;
				parts.Add (text.Substring (start, end - start));
				start = end;
			}
			return parts;
		}

		public void SendTextMessage (string? destinationAddress, string? scAddress, string? text, PendingIntent? sentIntent, PendingIntent? deliveryIntent)
			=> SendMultipartTextMessage (destinationAddress, scAddress, new [] { text ?? "" }, new [] { sentIntent }, null);

		/// <summary>
		/// Puts each part in the device's outbox and then, as the radio would, reports each part's
		/// status to its sent intent on another thread: Ok, or no service when there is no SIM.
		/// </summary>
		public void SendMultipartTextMessage (string? destinationAddress, string? scAddress, IList<string>? parts, IList<PendingIntent?>? sentIntents, IList<PendingIntent?>? deliveryIntents)
		{
			global::Android.Host.Device.EnforcePermission (global::Android.Manifest.Permission.SendSms, "Sending SMS message");
			var sim = Sim;
			var result = sim == null ? ResultErrorNoService : Result.Ok;
			if (sim != null)
				foreach (var part in parts ?? Array.Empty<string> ())
					global::Android.Host.Device.AddToOutbox (new global::Android.Host.Device.OutboxMessage ("sms", sim.Id, destinationAddress ?? "", part));
			var intents = sentIntents?.OfType<PendingIntent> ().ToArray () ?? Array.Empty<PendingIntent> ();
			if (intents.Length != 0)
				Task.Run (() => {
					foreach (var intent in intents)
						intent.Send (global::Android.Host.Device.Application, result, null);
				});
		}

		/// <summary>Records the MMS to send and hands it to the device's MMS part (the carrier), which reports to the sent intent.</summary>
		public void SendMultimediaMessage (Context context, global::Android.Net.Uri contentUri, string? locationUrl, Bundle? configOverrides, PendingIntent? sentIntent)
		{
			global::Android.Host.Device.EnforcePermission (global::Android.Manifest.Permission.SendSms, "Sending MMS message");
			global::Android.Host.Device.RequestMms (new global::Android.Host.Device.MmsRequest (false, Sim?.Id, contentUri, locationUrl, sentIntent));
		}

		/// <summary>Records the MMS to download and hands it to the device's MMS part (the carrier), which reports to the downloaded intent.</summary>
		public void DownloadMultimediaMessage (Context context, string locationUrl, global::Android.Net.Uri contentUri, Bundle? configOverrides, PendingIntent? downloadedIntent)
		{
			global::Android.Host.Device.EnforcePermission (global::Android.Manifest.Permission.ReceiveMms, "Downloading MMS message");
			global::Android.Host.Device.RequestMms (new global::Android.Host.Device.MmsRequest (true, Sim?.Id, contentUri, locationUrl, downloadedIntent));
		}

		/// <summary>The GSM 7-bit default alphabet and its extension table.</summary>
		static class GsmAlphabet
		{
			const string Basic = "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";
			const string Extension = "\f^{}\\[~]|€";

			/// <summary>The septets the character takes, 0 when the alphabet lacks it.</summary>
			internal static int Septets (char c) => Basic.IndexOf (c) >= 0 ? 1 : Extension.IndexOf (c) >= 0 ? 2 : 0;
		}
	}
}
