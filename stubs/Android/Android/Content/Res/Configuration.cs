// Stand-in for Android.Content.Res.Configuration: the device configuration a change hands to the app; it carries nothing the app reads.
namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object
	{
	}
}
