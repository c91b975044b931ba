// Stand-in for Android.App.PendingIntent and PendingIntentFlags: an intent kept to be sent later, as an activity start or a broadcast, by the device or a system service.
using Android.Content;

namespace Android.App
{
	[Flags]
	public enum PendingIntentFlags
	{
		Mutable = 33554432,
		Immutable = 67108864,
		UpdateCurrent = 134217728,
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		readonly bool isBroadcast;
		readonly PendingIntentFlags flags;

		PendingIntent (Intent intent, bool isBroadcast, PendingIntentFlags flags)
		{
			Intent = intent;
			this.isBroadcast = isBroadcast;
			this.flags = flags;
		}

		/// <summary>The intent that sending delivers.</summary>
		internal Intent Intent { get; }

		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
			=> new PendingIntent (intent, false, flags);

		public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
			=> new PendingIntent (intent, true, flags);

		/// <summary>Delivers the intent with result code 0, as Android's send() does.</summary>
		public void Send () => Send (null, Result.Canceled, null);

		/// <summary>
		/// Delivers the intent: a broadcast to its receivers with the result code, an activity start
		/// to the device's screens. The fill-in intent's extras are added unless the pending intent
		/// is immutable.
		/// </summary>
		public void Send (Context? context, Result code, Intent? intent)
		{
			var sent = Intent;
			if (intent?.Extras is { } extras && !flags.HasFlag (PendingIntentFlags.Immutable))
				sent.PutExtras (extras);
			if (isBroadcast)
				global::Android.Host.Device.SendBroadcast (sent, code);
			else
				global::Android.Host.Device.StartActivity (sent);
		}
	}
}
