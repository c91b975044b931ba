// Stand-in for Android.Content.PM.ScreenOrientation: an activity's orientation, as the [Activity] attribute declares it.
namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
		Locked = 14,
	}
}
