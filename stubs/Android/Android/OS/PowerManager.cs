// Stand-in for Android.OS.PowerManager: whether the app is exempt from battery optimisations, as the device says.
using Android.Content;

namespace Android.OS
{
	public class PowerManager : Java.Lang.Object
	{
		internal PowerManager () { }

		public static PowerManager? FromContext (Context context) => (PowerManager?) context.GetSystemService (Context.PowerService);

		public bool IsIgnoringBatteryOptimizations (string packageName)
			=> packageName == global::Android.Host.Device.PackageName && global::Android.Host.Device.IgnoringBatteryOptimizations;
	}
}
