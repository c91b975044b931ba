// Stand-in for Android.Provider.Settings: the settings actions the app starts and Secure's device id.
using Android.Content;

namespace Android.Provider
{
	public sealed partial class Settings
	{
		public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";

		public sealed partial class Secure
		{
			public const string AndroidId = "android_id";

			/// <summary>The device's id for AndroidId; the device holds no other secure setting.</summary>
			public static string? GetString (ContentResolver? resolver, string? name)
				=> name == AndroidId ? global::Android.Host.Device.AndroidId : null;
		}
	}
}
