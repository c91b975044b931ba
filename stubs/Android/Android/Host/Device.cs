// Stand-in for the phone itself: the state the Android stand-in shares (data folder, the running app); each area adds its part in a partial file.
namespace Android.Host
{
	public static partial class Device
	{
		/// <summary>The app's data folder (Android's /data/data/&lt;package&gt;); files, cache and databases live under it.</summary>
		public static string DataDirectory { get; set; } = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "taltedex-device");

		/// <summary>The package name of the app the device runs, from its manifest.</summary>
		public static string PackageName { get; set; } = "net.ixledex.taltedex";

		/// <summary>The application object the device created for the app.</summary>
		public static global::Android.App.Application? Application { get; set; }

		/// <summary>A line the device prints to say what happened (a screen shown, a message sent...).</summary>
		public static event Action<string>? Output;

		public static void Print (string line) => Output?.Invoke (line);
	}
}
