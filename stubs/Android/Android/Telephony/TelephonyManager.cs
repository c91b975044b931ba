// Stand-in for Android.Telephony.TelephonyManager: the phone-state extras of a call broadcast and the default SIM's roaming.
namespace Android.Telephony
{
	public class TelephonyManager : Java.Lang.Object
	{
		public const string ExtraState = "state";
		public const string ExtraStateRinging = "RINGING";
		public const string ExtraIncomingNumber = "incoming_number";

		internal TelephonyManager () { }

		/// <summary>Whether the default (first) SIM is roaming.</summary>
		public bool IsNetworkRoaming => global::Android.Host.Device.Sims.FirstOrDefault ()?.Roaming ?? false;
	}
}
