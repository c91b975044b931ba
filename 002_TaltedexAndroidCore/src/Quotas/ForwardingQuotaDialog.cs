/*
 * Shows a dialog for when the forwarding quota runs out. It offers a rewarded video ad, a premium
 * option (only when a platform purchase handler exists) or cancel, and reports the choice through
 * three events without acting on it. The remaining count comes in through the constructor and is
 * saved in OnSaveInstanceState. OnCreateDialog reads it back before filling the views, so the text
 * survives the fragment being recreated. Event subscriptions belong only to the instance and are
 * not part of the saved state.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Taltedex.Android.Core.Billing;
using System;

namespace Taltedex.Android.Core.Quotas
{
    internal class ForwardingQuotaDialog : AppCompatDialogFragment
    {
        internal delegate void RewardedVideoAdOptionSelected();
        internal delegate void PremiumOptionSelected();
        internal delegate void Canceled();

        private TextView quotaExplanationView;
        private View premiumOptionExplanationContainer;
        private int quotaCount;

        internal event RewardedVideoAdOptionSelected OnRewardVideoAdOptionSelected;
        internal event PremiumOptionSelected OnPremiumOptionSelected;
        internal event Canceled OnCanceled;

        /// <summary>
        /// The framework uses this constructor when it recreates the fragment. quotaCount then
        /// stays 0 until RestoreInstanceState reads the saved value.
        /// </summary>
        public ForwardingQuotaDialog()
        {
        }

        internal ForwardingQuotaDialog(int quotaCount)
        {
            this.quotaCount = quotaCount;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            global::Android.App.AlertDialog.Builder builder = new(Activity);
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.ForwardingQuotaDialog, null);

            quotaExplanationView = view.FindViewById<TextView>(Resource.Id.ForwardingQuotaDialogQuotaExplanationView);
            premiumOptionExplanationContainer = view.FindViewById(Resource.Id.ForwardingQuotaDialogPremiumOptionExplanationContainer);

            // This must run before PopulateViews so a recreated dialog shows the saved count
            // instead of the default 0.
            if (savedInstanceState != null) RestoreInstanceState(savedInstanceState);

            PopulateViews();
            builder.SetIcon(Resource.Drawable.QuotaDialogIcon);
            builder.SetTitle(Resource.String.ForwardingQuotaDialogTitle);
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.RewardedVideoAdOption, OnAdOptionClick);
            // The premium button is added under the same condition that PopulateViews uses to show
            // the premium explanation, so the button and its text appear together.
            if (Miscellaneous.GetPlatformPurchaseHandler(Context) != null) builder.SetNegativeButton(Resource.String.PremiumOption, OnPremiumOptionClick);
            builder.SetNeutralButton(Resource.String.Cancel, OnCancelClick);
            return builder.Create();
        }

        private void RestoreInstanceState(Bundle bundle)
        {
            quotaCount = bundle.GetInt("quotaCount");
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("quotaCount", quotaCount);
        }

        private void PopulateViews()
        {
            string quotaExplanation;
            // Zero and negative counts use a dedicated string. Otherwise the plural resource picks
            // its form from quotaCount and also receives it as the format argument. For example, 3
            // selects the form for quantity 3 and fills in 3.
            if (quotaCount <= 0)
                quotaExplanation = GetString(Resource.String.ForwardingQuotaCountDescriptionZero);
            else
                quotaExplanation = Resources.GetQuantityString(Resource.Plurals.ForwardingQuotaCountDescriptionFormat, quotaCount, quotaCount);
            quotaExplanationView.Text = quotaExplanation;

            PurchaseHandler platformPurchaseHandler = Miscellaneous.GetPlatformPurchaseHandler(Context);
            // The purchase handler is looked up again here rather than passed in. It drives only
            // the explanation's visibility.
            premiumOptionExplanationContainer.Visibility = platformPurchaseHandler != null ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnCancelClick(object sender, DialogClickEventArgs e)
        {
            // AlertDialog buttons dismiss the dialog themselves, so each handler only raises its
            // event.
            this.OnCanceled?.Invoke();
        }

        private void OnAdOptionClick(object sender, DialogClickEventArgs e)
        {
            this.OnRewardVideoAdOptionSelected?.Invoke();
        }

        private void OnPremiumOptionClick(object sender, DialogClickEventArgs e)
        {
            this.OnPremiumOptionSelected?.Invoke();
        }
    }
}
