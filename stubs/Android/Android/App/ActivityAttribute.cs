// Stand-in for Android.App.ActivityAttribute: what the manifest says of an activity; the device reads it to find the launcher activity and how to launch each one.
using Android.Content.PM;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed partial class ActivityAttribute : Attribute
	{
		public string? Name { get; set; }

		public string? Label { get; set; }

		public string? Theme { get; set; }

		public bool MainLauncher { get; set; }

		public bool Exported { get; set; }

		public bool NoHistory { get; set; }

		public LaunchMode LaunchMode { get; set; }

		public ScreenOrientation ScreenOrientation { get; set; }
	}
}
