// Stand-in for Android.Content.Context's system members: system services, permission checks and the package manager, answered by the device.
using Android.Content.PM;

namespace Android.Content
{
	public abstract partial class Context
	{
		public const string NotificationService = "notification";
		public const string PowerService = "power";
		public const string ShortcutService = "shortcut";
		public const string TelephonyService = "phone";
		public const string TelephonySubscriptionService = "telephony_subscription_service";

		/// <summary>The system service of that name, or null for a name the phone has no service for.</summary>
		public virtual Java.Lang.Object? GetSystemService (string name)
		{
			return name switch {
				ClipboardService => new ClipboardManager (),
				LayoutInflaterService => global::Android.Views.LayoutInflater.From (this),
				NotificationService => new global::Android.App.NotificationManager (),
				PowerService => new global::Android.OS.PowerManager (),
				ShortcutService => new ShortcutManager (),
				TelephonyService => new global::Android.Telephony.TelephonyManager (),
				TelephonySubscriptionService => new global::Android.Telephony.SubscriptionManager (),
				_ => null,
			};
		}

		public virtual Permission CheckSelfPermission (string permission) => global::Android.Host.Device.CheckPermission (permission);

		public virtual PackageManager PackageManager => new PackageManager ();
	}
}
