/*
 * Acts as the launcher entry point. It starts a purchase refresh, forwards the launch intent's
 * action to ConfigurationsActivity and finishes itself, so it leaves no screen behind.
 */
using Android.OS;
using Android.App;
using Android.Content;

using AndroidX.AppCompat.App;

using Taltedex.Android.Core.Configurations;

namespace Taltedex.Android.Core
{
    [Activity(
        Name = "net.ixledex.taltedex.StartActivity", 
        Label = "@string/AppName",
        Theme = "@style/Theme.Splash",
        MainLauncher = true, 
        Exported = true, 
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Locked)]
    class StartActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            RefreshPurchases();
            LaunchConfigurationsActivity();
            Finish();
        }
        /// <summary>
        /// Because this is async void, control returns to OnCreate at the first await; launching
        /// and Finish do not wait for the refresh.
        /// </summary>
        async private void RefreshPurchases()
        {
            await this.GetPlatformPurchaseHandlerOrDefault().RefreshPurchases();
        }
        private void LaunchConfigurationsActivity()
        {
            string action = this.Intent.Action;

            Intent intent = new Intent(this, typeof(ConfigurationsActivity));
            // Only the action is carried over; the launch intent's extras and data are not copied.
            intent.SetAction(action);
            StartActivity(intent);
        }
    }
}
