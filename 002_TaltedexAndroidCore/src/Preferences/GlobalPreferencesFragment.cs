/*
 * Drives the app's global settings screen. It inflates preferences from XML, attaches click and
 * change handlers, and shows or hides entries depending on which platform handlers the app
 * provides. It listens to the Repository for proxy email account and purchase events, so summaries
 * and the premium upgrade entry update when data changes elsewhere; these subscriptions are added
 * in OnCreatePreferences and removed in OnDestroy. The email-service and removal-confirmation
 * dialogs are shown in ChildFragmentManager under fixed tags, so RestoreInstanceState can find
 * them after recreation. Static helpers record in default shared preferences whether feedback was
 * given.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Preference;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Billing;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Support;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Messaging;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Xamarin.Auth.Presenters.XamarinAndroid;
namespace Taltedex.Android.Core.Preferences
{
    public class GlobalPreferencesFragment : PreferenceFragmentCompat
    {
        /// <summary>
        /// Tags for dialogs shown in ChildFragmentManager; RestoreInstanceState looks the dialogs
        /// up by these same strings.
        /// </summary>
        const string EmailServiceSelectionTag = "emailServiceSelection";
        const string ProxyEmailAccountRemoveConfirmTag = "emailServiceRemove";
        /// <summary>
        /// Key in default shared preferences read by IsFeedbackGiven and written by
        /// SetFeedbackGiven.
        /// </summary>
        const string FeedbackStateKey = "feedback_state";
        /// <summary>
        /// The same key FindPreference uses to locate the roaming checkbox, and internal so other
        /// code can read the stored setting.
        /// </summary>
        internal const string DisableOnRoamingKey = "disable_when_roaming";
        /// <summary>
        /// Number of taps on the version entry after which the developer support screen opens.
        /// </summary>
        const int ApplicationVersionPreferenceClickedTrigger = 10;
        Repository repository;
        CheckBoxPreference disableOnRoamingPreference;
        Preference proxyEmailPreference;
        Preference feedbackPreference;
        Preference sharePreference;
        Preference premiumUpgradePreference;
        Preference privacyPolicyPreference;
        Preference contactDeveloperPreference;
        Preference sideloadPreference;
        Preference applicationVersionPreference;
        /// <summary>
        /// Counts version taps for this fragment instance only; it is not saved to the instance
        /// state, so recreation starts it again at zero.
        /// </summary>
        int numApplicationVersionPreferenceClicked;
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            // Preferences must be inflated before FindPreference can return any of the entries
            // below.
            SetPreferencesFromResource(Resource.Xml.Preferences, rootKey);
            repository = Repository.GetInstance();
            disableOnRoamingPreference = (CheckBoxPreference)FindPreference(DisableOnRoamingKey);
            proxyEmailPreference = FindPreference("proxy_email_account");
            feedbackPreference = FindPreference("feedback");
            sharePreference = FindPreference("share");
            premiumUpgradePreference = FindPreference("premium_upgrade");
            privacyPolicyPreference = FindPreference("privacy_policy");
            contactDeveloperPreference = FindPreference("contact_developer");
            sideloadPreference = FindPreference("sideload");
            applicationVersionPreference = FindPreference("app_version");
            // Subscriptions are made here and removed in OnDestroy; the handlers update the
            // preferences found above.
            repository.OnProxyEmailAccountSet += OnProxyEmailAccountSet;
            repository.OnProxyEmailAccountDeleted += OnProxyEmailAccountDeleted;
            repository.OnPurchaseSaved += OnPurchaseSaved;
            repository.OnPurchaseDeleted += OnPurchaseDeleted;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Initializes the authentication library with the hosting activity before any OAuth
            // login can be presented from this screen.
            AuthenticationConfiguration.Init(Activity, savedInstanceState);
            disableOnRoamingPreference.PreferenceChange += OnDisableOnRoamingPreferenceChange;
            proxyEmailPreference.PreferenceClick += OnProxtEmailPreferenceClick;
            feedbackPreference.PreferenceClick += OnFeedbackPreferenceClick;
            sharePreference.PreferenceClick += OnSharePreferenceClick;
            premiumUpgradePreference.PreferenceClick += OnPremiumUpgradePreferenceClick;
            privacyPolicyPreference.PreferenceClick += OnPrivacyPolicyPreferenceClick;
            contactDeveloperPreference.PreferenceClick += OnContactDeveloperPreferenceClick;
            sideloadPreference.PreferenceClick += OnSideloadPreferenceClick;
            applicationVersionPreference.PreferenceClick += OnApplicationVersionPreferenceClick;
            // Summaries and visibility come from current data each time the view is created; later
            // changes arrive through the repository events.
            PopulateProxyEmailPreferenceSummary();
            RefreshPremiumUpgradePreference();
            RefreshFeedbackPreference();
            RefreshSharePreference();
            RefreshSideloadPreference();
            PopulateApplicationVersionPreferenceSummary();
            if (savedInstanceState != null)
            {
                RestoreInstanceState(savedInstanceState);
            }
            else
            {
                InitializeInstanceState();
            }
        }
        void PopulateProxyEmailPreferenceSummary()
        {
            var proxyEmailAccount = repository.GetProxyEmailAccount();
            // With no account saved, the summary is left as it is.
            if (proxyEmailAccount != null)
            {
                var serviceName = ToServiceName(proxyEmailAccount.Provider);
                proxyEmailPreference.Summary = GetString(Resource.String.ProxyEmailAccountSavedSummaryFormat, serviceName);
            }
        }
        void RefreshPremiumUpgradePreference()
        {
            var purchaseHandler = Miscellaneous.GetPlatformPurchaseHandler(Activity);
            // Without a purchase handler, the upgrade entry is hidden rather than disabled.
            if (purchaseHandler == null)
            {
                premiumUpgradePreference.Visible = false;
                return;
            }
            var productId = purchaseHandler.PremiumProductId;
            var purchase = repository.FindPurchase(productId);
            RefreshPremiumUpgradePreferenceEnabled(purchase);
        }
        void RefreshPremiumUpgradePreferenceEnabled(Purchase purchase)
        {
            // The upgrade can be bought when there is no purchase for the premium product or the
            // saved one has expired; an active purchase disables the entry.
            premiumUpgradePreference.Enabled = (purchase == null) || Storage.Miscellaneous.IsExpired(purchase);
        }
        string ToServiceName(ProxyEmailAccount.ServiceProvider serviceProvider)
        {
            return serviceProvider switch
            {
                ProxyEmailAccount.ServiceProvider.Google => GetString(Resource.String.GoogleServiceName),
                ProxyEmailAccount.ServiceProvider.Outlook => GetString(Resource.String.OutlookServiceName),
                _ => throw new InvalidEnumArgumentException("Invalid service provider"),
            };
        }
        void InitializeInstanceState()
        {
        }
        void RestoreInstanceState(Bundle savedInstanceState)
        {
            // Dialogs recreated after a configuration change carry no handlers from this fragment
            // instance, so each one found by its tag gets its handler again.
            var emailServicesSelectionDialog = Miscellaneous.FindFragmentByTag<EmailServicesSelectionDialog>(ChildFragmentManager, EmailServiceSelectionTag);
            if (emailServicesSelectionDialog != null)
            {
                emailServicesSelectionDialog.OnEmailServiceSelected += OnEmailServiceSelected;
            }
            var proxyEmailAccountRemovedConfirmDialog = Miscellaneous.FindFragmentByTag<ConfirmAlertDialogFragment>(ChildFragmentManager, ProxyEmailAccountRemoveConfirmTag);
            if (proxyEmailAccountRemovedConfirmDialog != null)
            {
                proxyEmailAccountRemovedConfirmDialog.OnPositiveClick += OnRemoveProxyEmailAccountConfirm;
            }
        }
        void OnDisableOnRoamingPreferenceChange(object sender, Preference.PreferenceChangeEventArgs e)
        {
            // The change event fires before the new value is stored, so Checked still holds the
            // old value. True here means the roaming restriction is being turned off, so the
            // roaming notice is dismissed and pending messages are queued for sending.
            if (disableOnRoamingPreference.Checked)
            {
                var notificationsManager = new NotificationsManager(Activity);
                notificationsManager.DismissDisabledOnRoamingNotification();
                Messaging.Miscellaneous.EnqueueSendPendingMessages(Context);
            }
        }
        void OnProxtEmailPreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            var proxyEmailAccount = repository.GetProxyEmailAccount();
            // The repository holds one proxy account, so a tap starts setup when there is none and
            // offers removal when one exists.
            if (proxyEmailAccount == null)
            {
                LaunchProxyEmailAccountSetup();
                return;
            }
            var title = GetString(Resource.String.RemoveProxyEmailAccountConfirmTitle);
            var serviceName = ToServiceName(proxyEmailAccount.Provider);
            var message = GetString(Resource.String.RemoveProxyEmailAccountConfirmMessageFormat, serviceName);
            var positiveButton = GetString(Resource.String.RemoveProxyEmailAccountConfirmPositive);
            var negativeButton = GetString(Resource.String.RemoveProxyEmailAccountConfirmNegative);
            ConfirmAlertDialogFragment confirmAlertDialogFragment = new(title, message, positiveButton, negativeButton);
            confirmAlertDialogFragment.OnPositiveClick += OnRemoveProxyEmailAccountConfirm;
            confirmAlertDialogFragment.Show(ChildFragmentManager, ProxyEmailAccountRemoveConfirmTag);
        }
        void OnRemoveProxyEmailAccountConfirm()
        {
            // Only deletes; the summary changes through the OnProxyEmailAccountDeleted
            // subscription, not here.
            Repository.GetInstance().DeleteProxyEmailAccount();
        }
        internal void LaunchProxyEmailAccountSetup()
        {
            EmailServicesSelectionDialog emailServicesSelectionDialog = new();
            emailServicesSelectionDialog.OnEmailServiceSelected += OnEmailServiceSelected;
            emailServicesSelectionDialog.Show(ChildFragmentManager, EmailServiceSelectionTag);
        }
        void OnEmailServiceSelected(ProxyEmailAccount.ServiceProvider serviceProvider)
        {
            // Stores the authenticator and provider in the activity's static fields before login,
            // so the redirect activity can finish the flow later.
            var authenticator = OauthSetProxyEmailAccountActivity.OnPrepareAuthenticator(serviceProvider);
            OAuthLoginPresenter presenter = new();
            // The presenter starts the provider's sign-in. The redirect returns to
            // OauthSetProxyEmailAccountActivity, whose intent filter matches the providers'
            // redirect schemes and paths.
            presenter.Login(authenticator);
        }
        void OnProxyEmailAccountSet(ProxyEmailAccount proxyEmailAccount)
        {
            var serviceName = ToServiceName(proxyEmailAccount.Provider);
            proxyEmailPreference.Summary = GetString(Resource.String.ProxyEmailAccountSavedSummaryFormat, serviceName);
        }
        void OnProxyEmailAccountDeleted()
        {
            proxyEmailPreference.SetSummary(Resource.String.PreferencesProxyEmailAccountSummary);
        }
        void OnFeedbackPreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            Miscellaneous.GetMarketingHandler(Activity).OnFeedbackRequested(Activity);
            // Feedback is marked as given as soon as the marketing handler is called, whether or
            // not the user goes on to finish it.
            SetFeedbackGiven(Activity, true);
        }
        void OnSharePreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            var url = Miscellaneous.GetMarketingHandler(Activity).AppWebUri;
            var intent = new Intent();
            intent.SetAction(Intent.ActionSend);
            intent.PutExtra(Intent.ExtraText, url);
            intent.SetType("text/plain");
            var title = GetString(Resource.String.SharePreferenceChooserTitle);
            var chooserIntent = Intent.CreateChooser(intent, title);
            StartActivity(chooserIntent);
        }
        void OnPremiumUpgradePreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            LaunchPremiumUpgradePurchase();
        }
        /// <summary>
        /// In this class it is reached only from the upgrade entry, which
        /// RefreshPremiumUpgradePreference hides when no purchase handler exists.
        /// </summary>
        internal async void LaunchPremiumUpgradePurchase()
        {
            var purchaseHandler = Miscellaneous.GetPlatformPurchaseHandler(Activity);
            var productId = purchaseHandler.PremiumProductId;
            await purchaseHandler.Purchase(productId);
        }
        void OnPurchaseSaved(Purchase purchase)
        {
            // Events for other products are ignored; only the premium product sets whether the
            // entry is enabled.
            var purchaseHandler = Miscellaneous.GetPlatformPurchaseHandlerOrDefault(Activity);
            var productId = purchaseHandler.PremiumProductId;
            if (purchase.ProductId == productId)
            {
                RefreshPremiumUpgradePreferenceEnabled(purchase);
            }
        }
        void OnPurchaseDeleted(string productId)
        {
            var handler = Miscellaneous.GetPlatformPurchaseHandlerOrDefault(Activity);
            if (handler.PremiumProductId == productId)
            {
                // A deleted premium purchase makes the upgrade available again.
                premiumUpgradePreference.Enabled = true;
            }
        }
        void OnPrivacyPolicyPreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            LaunchPrivacyPolicy(Activity);
        }
        internal static void LaunchPrivacyPolicy(Context context)
        {
            var privacyPolicyUri = global::Android.Net.Uri.Parse("https://privacy-policy.example/privacy-policy");
            var intent = new Intent(Intent.ActionView, privacyPolicyUri);
            context.StartActivity(intent);
        }
        void OnContactDeveloperPreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            var intent = new Intent(Intent.ActionSend);
            var supportEmail = GetString(Resource.String.DeveloperSupportEmail);
            // ExtraEmail takes an array of recipient addresses, here just the support address.
            intent.PutExtra(Intent.ExtraEmail, new string[] { supportEmail });
            intent.SetType("text/plain");
            var chooserTitle = Context.GetString(Resource.String.DeveloperSupportShareTitle);
            StartActivity(Intent.CreateChooser(intent, chooserTitle));
        }
        void OnSideloadPreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            LaunchSideloadManagementActivity();
        }
        void LaunchSideloadManagementActivity()
        {
            var intent = new Intent(Activity, typeof(Sideload.SideloadManagementActivity));
            // The enum is passed as an int because intent extras hold primitive values; this
            // action asks for a check on download availability.
            intent.PutExtra("action", (int)Sideload.SideloadManagementActivity.Action.CheckDownloadAvailable);
            StartActivity(intent);
        }
        void OnApplicationVersionPreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            numApplicationVersionPreferenceClicked++;
            // Because of >= and a counter that is never reset, the 10th tap and every tap after it
            // open the support screen.
            if (numApplicationVersionPreferenceClicked >= ApplicationVersionPreferenceClickedTrigger)
            {
                LaunchDeveloperSupportActivity();
            }
        }
        void LaunchDeveloperSupportActivity()
        {
            var intent = new Intent(Activity, typeof(DeveloperSupportActivity));
            StartActivity(intent);
        }
        void RefreshFeedbackPreference()
        {
            var marketingHandler = Miscellaneous.GetMarketingHandler(Activity);
            // The entry is hidden when there is no marketing handler or its feedback summary is
            // empty or whitespace.
            var feedbackSummary = marketingHandler?.FeedbackSummary;
            if (string.IsNullOrWhiteSpace(feedbackSummary))
            {
                feedbackPreference.Visible = false;
                return;
            }
            feedbackPreference.Summary = feedbackSummary;
        }
        void RefreshSharePreference()
        {
            var marketingHandler = Miscellaneous.GetMarketingHandler(Activity);
            var appWebUri = marketingHandler?.AppWebUri;
            sharePreference.Visible = !string.IsNullOrWhiteSpace(appWebUri);
        }
        void RefreshSideloadPreference()
        {
            // Visibility follows whether DeclaresPermission reports the install-packages
            // permission for this app.
            var isSupported = Miscellaneous.DeclaresPermission(Context, global::Android.Manifest.Permission.RequestInstallPackages);
            sideloadPreference.Visible = isSupported;
        }
        void PopulateApplicationVersionPreferenceSummary()
        {
            var packageManager = Activity.PackageManager;
            var packageName = Activity.PackageName;
            // Reads the installed package's own PackageInfo and shows its version name as the
            // summary.
            var packageInfo = packageManager.GetPackageInfo(packageName, global::Android.Content.PM.PackageInfoFlags.MetaData);
            applicationVersionPreference.Summary = packageInfo.VersionName;
        }
        internal static bool IsFeedbackGiven(Context context)
        {
            var defaultSharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context);
            return defaultSharedPreferences.GetBoolean(FeedbackStateKey, false);
        }
        internal static void SetFeedbackGiven(Context context, bool given)
        {
            var defaultSharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context);
            // using disposes the editor wrapper; Commit writes synchronously, so the flag is
            // stored before this returns.
            using var editor = defaultSharedPreferences.Edit();
            editor.PutBoolean(FeedbackStateKey, given);
            editor.Commit();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            // Removing the handlers added in OnCreatePreferences stops the repository from calling
            // into this fragment after it is destroyed.
            repository.OnProxyEmailAccountSet -= OnProxyEmailAccountSet;
            repository.OnProxyEmailAccountDeleted -= OnProxyEmailAccountDeleted;
            repository.OnPurchaseSaved -= OnPurchaseSaved;
            repository.OnPurchaseDeleted -= OnPurchaseDeleted;
        }
    }
}
