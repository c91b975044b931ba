/*
 * Hosts the global preferences fragment and can be started to carry out one preemptive action: a
 * premium upgrade purchase or a proxy email account setup. On a first creation the action code
 * comes from an intent extra, and the matching flow is launched in the fragment. The code is saved
 * under the same key and reloaded when the activity is recreated. The activity finishes with
 * Result.Ok when a repository event, or a check made on restore, shows the action is done.
 * Repository events are subscribed in OnCreate and removed in OnDestroy, and billing activity
 * results are passed on to the platform purchase handler.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Google.Android.Material.AppBar;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;
using Android.Views;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Preferences
{
    [Activity(Label = "@string/PreferencesActivityLabel")]
    internal class GlobalPreferencesActivity : AppCompatActivity
    {
        /// <summary>
        /// These action can be triggered by the caller when starting this activity automatically
        /// before the user can actually interact with the UI
        /// </summary>
        internal enum PreemtiveAction
        {
            ProxyEmailAccount,
            PremiumUpgrade
        }

        /// <summary>
        /// Used both as the intent extra name and as the saved-state key.
        /// </summary>
        internal const string PreemtiveActionExtra = "preemtiveAction";

        /// <summary>
        /// Null when the activity was started without the extra; in that case neither repository
        /// handler finishes the activity.
        /// </summary>
        private PreemtiveAction? preemtiveAction;

        GlobalPreferencesFragment preferencesFragment;
        private Repository repository;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.GlobalPreferencesActivity);
            // The layout must be set first so that the fragment exists before
            // InitializeInstanceState calls into it.
            this.preferencesFragment = SupportFragmentManager.FindFragmentById<GlobalPreferencesFragment>(Resource.Id.GlobalPreferencesActivityFragment);

            this.repository = Repository.GetInstance();
            // Subscribed before the preemptive flow is launched below, so a completion that
            // arrives during that flow is not missed.
            this.repository.OnProxyEmailAccountSet += OnProxyEmailAccountSet;
            this.repository.OnPurchaseSaved += OnPurchaseSaved;

            if (savedInstanceState == null)
            {
                InitializeInstanceState();
            }
            else
            {
                RestoreInstanceState(savedInstanceState);
            }
        }

        private void InitializeInstanceState()
        {
            // -1 marks a missing extra. Any other integer is cast without a range check, so a
            // value that matches neither member is stored but launches nothing.
            int preemtiveActionCode = Intent.GetIntExtra(PreemtiveActionExtra, -1);
            if (preemtiveActionCode != -1)
            {
                this.preemtiveAction = (PreemtiveAction)preemtiveActionCode;
                if (this.preemtiveAction == PreemtiveAction.PremiumUpgrade)
                {
                    this.preferencesFragment.LaunchPremiumUpgradePurchase();
                }
                else if (this.preemtiveAction == PreemtiveAction.ProxyEmailAccount)
                {
                    this.preferencesFragment.LaunchProxyEmailAccountSetup();
                }
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Stored as a nullable int so that "no action" comes back as null rather than 0, which
            // would cast to ProxyEmailAccount, the first member.
            outState.PutNullableInt(PreemtiveActionExtra, (int?)this.preemtiveAction);
        }

        /// <summary>
        /// The flow is not relaunched here; the activity only finishes if the action was completed
        /// in the meantime, such as a premium purchase that exists and has not expired, or a proxy
        /// account that is now present.
        /// </summary>
        private void RestoreInstanceState(Bundle bundle)
        {
            int? preemtiveActionCode = bundle.GetNullableInt(PreemtiveActionExtra);
            if (preemtiveActionCode != null)
            {
                this.preemtiveAction = (PreemtiveAction)preemtiveActionCode;
                if (this.preemtiveAction == PreemtiveAction.PremiumUpgrade)
                {
                    string premiumProductId = this.GetPlatformPurchaseHandler().PremiumProductId;
                    Purchase premiumPurchase = this.repository.FindPurchase(premiumProductId);
                    if (premiumPurchase != null && !premiumPurchase.IsExpired())
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }
                }
                else if (preemtiveAction == PreemtiveAction.ProxyEmailAccount)
                {
                    if (this.repository.GetProxyEmailAccount() != null)
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }
                }
            }
        }

        /// <summary>
        /// Every activity result is passed on, so picking out the matching requestCode is left to
        /// the handler; ?. covers a missing handler.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Billing.PurchaseHandler platformPurchaseHandler = this.GetPlatformPurchaseHandler();
            platformPurchaseHandler?.OnPurchaseActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Finishes only for a non-expired purchase of the premium product, and only when the
        /// premium upgrade was the requested action.
        /// </summary>
        private void OnPurchaseSaved(Purchase purchase)
        {
            if (this.preemtiveAction == PreemtiveAction.PremiumUpgrade)
            {
                Billing.PurchaseHandler platformPurchaseHandler = this.GetPlatformPurchaseHandler();
                if (platformPurchaseHandler.PremiumProductId == purchase.ProductId)
                {
                    if (!purchase.IsExpired())
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }
                }
            }
        }

        /// <summary>
        /// Any account set through the repository finishes the activity; the account itself is not
        /// inspected.
        /// </summary>
        private void OnProxyEmailAccountSet(ProxyEmailAccount proxyEmailAccount)
        {
            if (this.preemtiveAction == PreemtiveAction.ProxyEmailAccount)
            {
                SetResult(Result.Ok);
                Finish();
            }
        }

        /// <summary>
        /// The repository instance comes from GetInstance and can outlive this activity, so its
        /// event delegates would otherwise keep referring to a destroyed activity.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.repository.OnProxyEmailAccountSet -= OnProxyEmailAccountSet;
            this.repository.OnPurchaseSaved -= OnPurchaseSaved;
        }
    }
}
