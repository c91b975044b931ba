// Stand-in for Android.Content.BroadcastReceiver and BroadcastReceiverAttribute: the device creates the receiver for each broadcast that reaches it and calls OnReceive with the broadcast's result code set.
using Android.App;

namespace Android.Content
{
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver () { }

		/// <summary>The result code the broadcast was sent with, e.g. an SMS part's sent status.</summary>
		public Result ResultCode { get; set; }

		public abstract void OnReceive (Context? context, Intent? intent);
	}

	/// <summary>Declares a receiver in the manifest; the device registers it with the [IntentFilter]s beside it.</summary>
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public bool Exported { get; set; }

		/// <summary>The permission a sender must hold; the device's own broadcasts come from the system, which holds it.</summary>
		public string? Permission { get; set; }
	}
}
