/*
 * Builds the developer support preference screen with three actions: emailing the core database,
 * emailing the log file, and deleting the stored premium purchase. OnCreatePreferences inflates
 * the XML and looks up the three preferences by key, and OnViewCreated then attaches the click
 * handlers. The keys must therefore exist in the XML. The send actions hand content URIs to a
 * share chooser; DatabaseContentProvider and LogsContentProvider serve those files.
 */
using Android.OS;
using Android.Net;
using Android.Views;
using Android.Content;
using Android.Widget;

using AndroidX.Preference;

using Taltedex.Android.Core.Storage;

using String = System.String;

namespace Taltedex.Android.Core.Support
{
    public class DeveloperSupportFragment : PreferenceFragmentCompat
    {
        /// <summary>
        /// These three are looked up in OnCreatePreferences and wired to click handlers in
        /// OnViewCreated.
        /// </summary>
        Preference sendCoreDatabasePreference;
        Preference sendLogsFilePreference;
        Preference removePremiumUnlockTokenPreference;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            SetPreferencesFromResource(Resource.Xml.DeveloperSupport, rootKey);

            sendCoreDatabasePreference = FindPreference("send_core_database");
            sendLogsFilePreference = FindPreference("send_logs_file");
            removePremiumUnlockTokenPreference = FindPreference("remove_premium_unlock_token");
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            sendCoreDatabasePreference.PreferenceClick += OnSendCoreDatabasePreferenceClick;
            sendLogsFilePreference.PreferenceClick += OnSendLogsFilePreferenceClick;
            removePremiumUnlockTokenPreference.PreferenceClick += OnRemovePremiumUnlockTokenPreferenceClick;
        }
        private void OnSendCoreDatabasePreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            Intent intent = new Intent(Intent.ActionSend);
            // The authority must match DatabaseContentProvider.Authority, which resolves core.db
            // inside the databases directory.
            global::Android.Net.Uri uri = global::Android.Net.Uri.Parse("content://net.ixledex.taltedex.databases/core.db");
            String email = GetString(Resource.String.DeveloperSupportEmail);
            intent.PutExtra(Intent.ExtraStream, uri);
            intent.PutExtra(Intent.ExtraEmail, new[] { email });
            intent.SetType("application/*");
            String chooserTitle = Context.GetString(Resource.String.DeveloperSupportShareTitle);
            StartActivity(Intent.CreateChooser(intent, chooserTitle));
        }
        private void OnSendLogsFilePreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            // Checks first because LogsContentProvider.OpenFile returns null for a missing file;
            // the user gets a toast instead.
            if (!LogsContentProvider.LogsFileExists(Context))
            {
                Toast.MakeText(Context, Resource.String.DeveloperSupportNoLogsFileMessage, ToastLength.Long).Show();
                return;
            }

            Intent intent = new Intent(Intent.ActionSend);
            global::Android.Net.Uri uri = global::Android.Net.Uri.Parse(LogsContentProvider.DefaultUri);
            String email = GetString(Resource.String.DeveloperSupportEmail);
            intent.PutExtra(Intent.ExtraStream, uri);
            intent.PutExtra(Intent.ExtraEmail, new[] { email });
            // Matches LogsContentProvider.MimeType.
            intent.SetType("text/plain");
            String chooserTitle = Context.GetString(Resource.String.DeveloperSupportShareTitle);
            StartActivity(Intent.CreateChooser(intent, chooserTitle));
        }
        /// <summary>
        /// Deletes the repository record for the premium product. The product id comes from the
        /// platform handler when present, otherwise from the default one.
        /// </summary>
        private void OnRemovePremiumUnlockTokenPreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            String productId = Activity.GetPlatformPurchaseHandlerOrDefault().PremiumProductId;
            Repository.GetInstance().DeletePurchase(productId);

            Toast.MakeText(
                Activity, 
                Resource.String.DeveloperSupportRemovePremiumUnlockTokenSuccess, 
                ToastLength.Long).Show();
        }
    }
}
