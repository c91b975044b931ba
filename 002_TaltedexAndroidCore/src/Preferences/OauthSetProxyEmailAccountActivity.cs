/*
 * Completes an OAuth sign-in for a proxy email account. The settings screen calls
 * OnPrepareAuthenticator, which creates a provider-specific authenticator and keeps it, with the
 * chosen provider, in static fields. The browser redirect then opens this activity through its
 * intent filter. On creation the activity passes the redirect URI to the stored authenticator. The
 * completion or error handler then either saves the authorized account to the Repository or shows
 * a toast, finishes the activity and clears all static state. The static fields carry the flow
 * across separate activity instances, so OnPrepareAuthenticator must run before the redirect
 * arrives.
 */
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Messaging;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Uri = Android.Net.Uri;
namespace Taltedex.Android.Core.Preferences
{
    /// <summary>
    /// NoHistory keeps this redirect screen out of the back stack once the user leaves it.
    /// </summary>
    [Activity(
        Label = "@string/OauthRedirectUriActivityLabel",
        NoHistory = true,
        LaunchMode = LaunchMode.SingleTop,
        Exported = true
    )]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[]{
            Intent.CategoryDefault,
            Intent.CategoryBrowsable
        },
        DataSchemes = new[]{
            GoogleEmailClient.AuthRedirectScheme, // Google
            OutlookEmailClient.AuthRedirectScheme // Outlook
        },
        DataPaths = new[]{
            GoogleEmailClient.OauthRedirectUriPath, // Google
            OutlookEmailClient.OauthRedirectUriPath // Outlook
        }
    )]
    class OauthSetProxyEmailAccountActivity : AppCompatActivity
    {
        // Set by the first instance that takes over a pending flow; instances created while it is
        // set do not forward the URI again.
        static OauthSetProxyEmailAccountActivity? activeInstance;
        static ProxyEmailAccount.ServiceProvider? serviceProvider;
        static HttpOauth2Authenticator? authenticator;
        internal static HttpOauth2Authenticator OnPrepareAuthenticator(ProxyEmailAccount.ServiceProvider serviceProvider)
        {
            var authenticator = serviceProvider switch
            {
                ProxyEmailAccount.ServiceProvider.Google => GoogleEmailClient.CreateAuthenticator(),
                ProxyEmailAccount.ServiceProvider.Outlook => OutlookEmailClient.CreateAuthenticator(),
                _ => throw new InvalidEnumArgumentException("Invalid service provider"),
            };
            OauthSetProxyEmailAccountActivity.authenticator = authenticator;
            OauthSetProxyEmailAccountActivity.serviceProvider = serviceProvider;
            return authenticator;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.OauthSetProxyEmailAccountActivity);
            // When no flow has been prepared, or it was already cleaned up, the redirect cannot be
            // completed, so an error toast is shown and the activity closes.
            if (authenticator != null)
            {
                var previousInstance = activeInstance;
                activeInstance = this;
                // Only the first instance for a flow subscribes and forwards the URI; a repeated
                // redirect would otherwise add the handlers twice and process the response again.
                if (previousInstance == null)
                {
                    var uri = Intent.Data;
                    authenticator.Completed += OnAuthenticatorCompleted;
                    authenticator.Error += OnAuthenticatorError;
                    // Converts the Android URI to the System.Uri type that OnPageLoaded takes, so
                    // the authenticator can read the provider's response from it.
                    System.Uri authenticatorUri = new(uri.ToString());
                    authenticator.OnPageLoaded(authenticatorUri);
                }
            }
            else
            {
                Toast.MakeText(this, Resource.String.OauthAuthenticateError, ToastLength.Short).Show();
                Finish();
            }
        }
        static void OnAuthenticatorCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            if (e.IsAuthenticated)
            {
                var account = e.Account;
                // Only accounts that pass IsAccountAuthorized are saved; any other account
                // produces a toast and nothing is stored.
                if (authenticator.IsAccountAuthorized(account))
                {
                    var repository = Repository.GetInstance();
                    var proxyEmailAccount = new ProxyEmailAccount() { Provider = serviceProvider.Value };
                    // Called before the account is attached and saved, so the stored account
                    // already carries the property it sets.
                    Messaging.Miscellaneous.UpdateAccessTokenExpiresAtProp(account);
                    proxyEmailAccount.Account = account;
                    repository.SetProxyEmailAccount(proxyEmailAccount);
                }
                else
                {
                    Toast.MakeText(activeInstance, Resource.String.OauthAuthenticateUnauthorized, ToastLength.Long).Show();
                }
            }
            // The activity finishes whether or not sign-in succeeded, unless the system has
            // already destroyed it.
            if (!activeInstance.IsDestroyed)
            {
                activeInstance.Finish();
            }
            // Clearing the static state means a new login must call OnPrepareAuthenticator again,
            // and a later redirect with no prepared flow gets the error toast in OnCreate.
            Cleanup();
        }
        static void OnAuthenticatorError(object sender, AuthenticatorErrorEventArgs e)
        {
            Toast.MakeText(activeInstance, Resource.String.OauthAuthenticateError, ToastLength.Long).Show();
            if (activeInstance != null && !activeInstance.IsDestroyed)
            {
                activeInstance.Finish();
            }
            Cleanup();
        }
        static void Cleanup()
        {
            activeInstance = null;
            authenticator = null;
            serviceProvider = null;
        }
    }
}
