// Stand-in for Android.OS.Build and BuildVersionCodes: the device runs Android 14 (API 34).
namespace Android.OS
{
	public enum BuildVersionCodes
	{
		O = 26,
		Q = 29,
		UpsideDownCake = 34,
	}

	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
		}
	}
}
