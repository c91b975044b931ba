// Stand-in for the phone's radio and address book: the SIMs and contacts the device was given, the outbox, and what the phone receives (SMS, calls, MMS requests, boot).
using Android.App;
using Android.Content;
using Android.Telephony;

namespace Android.Host
{
	public static partial class Device
	{
		/// <summary>A SIM in the phone: its subscription id, display and carrier name, number, and whether it roams.</summary>
		public sealed class Sim
		{
			public Sim (int id, string name, string number)
			{
				Id = id;
				Name = name;
				Number = number;
			}

			public int Id { get; }
			public string Name { get; }
			public string Number { get; }
			public string IccId => $"89{Id:D17}";
			public bool Roaming { get; set; }
		}

		/// <summary>The phone's SIMs; the first is the default one.</summary>
		public static List<Sim> Sims { get; } = new List<Sim> ();

		/// <summary>One number or e-mail address of a contact in the address book; entries with the same name are one contact.</summary>
		public sealed class Contact
		{
			internal Contact (long id, long dataId, string name, string address)
			{
				Id = id;
				DataId = dataId;
				Name = name;
				Address = address;
			}

			public long Id { get; }
			public long DataId { get; }
			public string Name { get; }
			public string Address { get; }
		}

		static readonly List<Contact> contacts = new List<Contact> ();

		/// <summary>The address book, one entry a number or address.</summary>
		public static IReadOnlyList<Contact> Contacts => contacts;

		public static Contact AddContact (string name, string address)
		{
			var id = contacts.FirstOrDefault (c => c.Name == name)?.Id ?? contacts.Select (c => c.Id).DefaultIfEmpty ().Max () + 1;
			var contact = new Contact (id, contacts.Count + 1, name, address);
			contacts.Add (contact);
			return contact;
		}

		/// <summary>A message that went out: its kind ("sms", "mms"), the SIM it went with, the recipient and the content.</summary>
		public sealed record OutboxMessage (string Kind, int SubscriptionId, string To, string Content);

		static readonly List<OutboxMessage> outbox = new List<OutboxMessage> ();

		/// <summary>What the phone sent, oldest first.</summary>
		public static IReadOnlyList<OutboxMessage> Outbox {
			get { lock (outbox) return outbox.ToArray (); }
		}

		public static void AddToOutbox (OutboxMessage message)
		{
			lock (outbox)
				outbox.Add (message);
			Print ($"{message.Kind} to {message.To} via sim {message.SubscriptionId}: {message.Content.Replace ("\n", "\\n")}");
		}

		/// <summary>
		/// An MMS the app asked the carrier to send (the PDU is at ContentUri) or to download (from
		/// LocationUrl into ContentUri); StatusIntent is the app's sent or downloaded intent.
		/// </summary>
		public sealed record MmsRequest (bool IsDownload, int? SubscriptionId, global::Android.Net.Uri ContentUri, string? LocationUrl, PendingIntent? StatusIntent);

		/// <summary>The MMS requests the app made, oldest first.</summary>
		public static List<MmsRequest> MmsRequests { get; } = new List<MmsRequest> ();

		/// <summary>The carrier's side of an MMS request, which the MMS part of the device sets; it reports to the request's status intent.</summary>
		public static Action<MmsRequest>? MmsHook { get; set; }

		internal static void RequestMms (MmsRequest request)
		{
			MmsRequests.Add (request);
			MmsHook?.Invoke (request);
		}

		static int? SimId (int? simId) => simId ?? Sims.FirstOrDefault ()?.Id;

		/// <summary>
		/// The phone receives an SMS: its parts as PDUs in one SMS_RECEIVED broadcast, which only an
		/// app holding RECEIVE_SMS gets. Returns how many receivers got it.
		/// </summary>
		public static int ReceiveSms (string from, string text, int? simId = null)
		{
			var parts = SmsManager.Default.DivideMessage (text);
			var intent = new Intent (global::Android.Provider.Telephony.Sms.Intents.SmsReceivedAction);
			intent.PutExtra ("pdus", global::Android.Provider.Telephony.Sms.Intents.PackPdus (parts.Select (p => SmsMessage.ToPdu (from, p))));
			intent.PutExtra ("format", "3gpp");
			if (SimId (simId) is int id)
				intent.PutExtra ("subscription", id);
			return SendBroadcast (intent, receiverPermission: Manifest.Permission.ReceiveSms);
		}

		/// <summary>
		/// A call rings: a phone-state broadcast with state RINGING, which only an app holding
		/// READ_PHONE_STATE gets; an app that also holds READ_CALL_LOG gets a second one with the
		/// caller's number. Returns how many receivers got them.
		/// </summary>
		public static int ReceiveCall (string from, int? simId = null)
		{
			Intent Ringing ()
			{
				var intent = new Intent ("android.intent.action.SUBSCRIPTION_PHONE_STATE");
				intent.PutExtra (TelephonyManager.ExtraState, TelephonyManager.ExtraStateRinging);
				if (SimId (simId) is int id)
					intent.PutExtra ("subscription", id);
				return intent;
			}
			var received = SendBroadcast (Ringing (), receiverPermission: Manifest.Permission.ReadPhoneState);
			if (CheckPermission (Manifest.Permission.ReadCallLog) == global::Android.Content.PM.Permission.Granted)
				received += SendBroadcast (Ringing ().PutExtra (TelephonyManager.ExtraIncomingNumber, from), receiverPermission: Manifest.Permission.ReadPhoneState);
			return received;
		}

		/// <summary>The phone has booted: BOOT_COMPLETED, which only an app requesting RECEIVE_BOOT_COMPLETED gets.</summary>
		public static int Boot () => SendBroadcast (new Intent (Intent.ActionBootCompleted), receiverPermission: "android.permission.RECEIVE_BOOT_COMPLETED");
	}
}
