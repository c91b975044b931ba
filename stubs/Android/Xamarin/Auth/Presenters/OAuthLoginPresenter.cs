// Stand-in for Xamarin.Auth.Presenters.OAuthLoginPresenter: plays the browser; it opens the sign-in page (the device's local sign-in service signs in at once) and hands the page's redirect to the app as a browsable view intent.
using System.Net.Http;
using Android.Content;

namespace Xamarin.Auth.Presenters
{
	public class OAuthLoginPresenter
	{
		static readonly HttpClient browser = new HttpClient (new HttpClientHandler { AllowAutoRedirect = false });

		public void Login (OAuth2Authenticator authenticator)
		{
			global::Android.Host.Device.Print ($"browser: {authenticator.InitialUrl}");
			using var response = browser.GetAsync (authenticator.InitialUrl).Result;
			if (response.Headers.Location is not Uri redirect) {
				// The sign-in page did not send the user back: they close the browser.
				global::Android.Host.Device.Print ($"browser: sign-in answered {(int) response.StatusCode}");
				return;
			}
			var intent = new Intent (Intent.ActionView, global::Android.Net.Uri.Parse (redirect.OriginalString));
			intent.AddCategory (Intent.CategoryBrowsable);
			global::Android.Host.Device.LaunchActivity (intent);
		}
	}
}
