// Stand-in for Xamarin.Auth.Presenters.XamarinAndroid.AuthenticationConfiguration: sets up the presenter on Android; the stand-in browser needs nothing from it.
using Android.App;
using Android.OS;

namespace Xamarin.Auth.Presenters.XamarinAndroid
{
	public static class AuthenticationConfiguration
	{
		public static void Init (Activity activity, Bundle? bundle)
		{
		}
	}
}
