/*
 * Pairs an email service provider, Google or Outlook, with a nullable Xamarin.Auth account; it
 * carries data only.
 */
using Android.Database;
using Android.OS;
using Java.Lang;

namespace Taltedex.Android.Core.Storage
{
    internal class ProxyEmailAccount
    {
        internal enum ServiceProvider
        {
            Google,
            Outlook
        }

        internal ServiceProvider Provider
        {
            get;
            set;
        }

        internal Xamarin.Auth.Account? Account
        {
            get;
            set;
        }
    }
}
