/*
 * Screen for getting premium without a store. It shows the device's Android ID as the system ID
 * with a copy button, image links to external payment pages, and a field for the token the user
 * enters after paying. OnCreateView finds the views and fills their text and initial state through
 * PopulateViews, and OnViewCreated then attaches the click and text handlers. Applying a token
 * goes through the platform purchase handler's RedeemManualToken, and PopulateTokenStatusViews
 * shows the result with an ok or error icon, a status text and the apply button's enabled state.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Billing
{
    public class PremiumInstructionsFragment: Fragment
    {
        /// <summary>
        /// Payment pages that the image click handlers below open with a view intent.
        /// </summary>
        private const string RevolutUrl = "https://revolut.me/sampledeveloper";
        private const string PayPalUrl = "https://paypal.me/sampledeveloper";
        private const string VenmoUrl = "https://venmo.com/sampledeveloper";
        private const string CashAppUrl = "https://cash.app/$sampledeveloper";

        /// <summary>
        /// Passed as the format argument to all three instruction strings, so the shown price
        /// changes here without editing the resources.
        /// </summary>
        private const double PremiumPrice = 10;

        private TextView systemIdInstructionsView;
        private TextView systemIdView;
        private ImageButton systemIdCopyButton;

        private TextView paymentInstructionsView;
        private ImageView revolutView;
        private ImageView paypalView;
        private ImageView venmoView;
        private ImageView cashAppView;

        private TextView tokenInstructionsView;
        private EditText tokenInputView;
        private ImageButton tokenApplyButton;

        private ImageView premiumOkView;
        private ImageView premiumErrorView;
        private TextView premiumStatusView;

        /// <summary>
        /// Obtained in OnCreateView before PopulateViews, which reads the stored purchase from it.
        /// </summary>
        private Repository repository;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.PremiumInstructionsFragment, container, false);

            systemIdInstructionsView = view.FindViewById<TextView>(Resource.Id.PremiumInstructionsFragmentSystemIdInstructionsView);
            systemIdView = view.FindViewById<TextView>(Resource.Id.PremiumInstructionsFragmentSystemIdView);
            systemIdCopyButton = view.FindViewById<ImageButton>(Resource.Id.PremiumInstructionsFragmentSystemIdCopyButton);

            paymentInstructionsView = view.FindViewById<TextView>(Resource.Id.PremiumInstructionsFragmentPaymentInstructionsView);
            revolutView = view.FindViewById<ImageView>(Resource.Id.PremiumInstructionsFragmentRevolutView);
            paypalView = view.FindViewById<ImageView>(Resource.Id.PremiumInstructionsFragmentPaypalView);
            venmoView = view.FindViewById<ImageView>(Resource.Id.PremiumInstructionsFragmentVenmoView);
            cashAppView = view.FindViewById<ImageView>(Resource.Id.PremiumInstructionsFragmentCashAppView);

            tokenInstructionsView = view.FindViewById<TextView>(Resource.Id.PremiumInstructionsFragmentTokenInstructionsView);
            tokenInputView = view.FindViewById<EditText>(Resource.Id.PremiumInstructionsFragmentTokenInputView);
            tokenApplyButton = view.FindViewById<ImageButton>(Resource.Id.PremiumInstructionsFragmentTokenApplyButton);

            premiumOkView = view.FindViewById<ImageView>(Resource.Id.PremiumInstructionsFragmentPremiumOkImageView);
            premiumErrorView = view.FindViewById<ImageView>(Resource.Id.PremiumInstructionsFragmentPremiumErrorImageView);
            premiumStatusView = view.FindViewById<TextView>(Resource.Id.PremiumInstructionsFragmentPremiumStatusTextView);

            repository = Repository.GetInstance();

            PopulateViews();

            return view;
        }

        /// <summary>
        /// Sets the instruction texts, shows the system ID, hides both status icons and disables
        /// apply. The status area is filled only when a stored premium purchase exists and has not
        /// expired, so an expired one shows as if nothing were applied.
        /// </summary>
        private void PopulateViews()
        {
            var systemIdInstructions = Html.FromHtml(GetString(Resource.String.PremiumSystemIdInstructions, PremiumPrice), FromHtmlOptions.ModeCompact);
            systemIdInstructionsView.TextFormatted = systemIdInstructions;

            // The value shown and copied here is the same Android ID that
            // PurchaseHandler.GetSystemId checks tokens against.
            var systemId = Settings.Secure.GetString(Context.ContentResolver, Settings.Secure.AndroidId);
            systemIdView.Text = systemId;

            var paymentInstructions = Html.FromHtml(GetString(Resource.String.PremiumPaymentInstructionsFormat, PremiumPrice), FromHtmlOptions.ModeCompact);
            paymentInstructionsView.TextFormatted = paymentInstructions;

            var tokenInstructions = Html.FromHtml(GetString(Resource.String.PremiumTokenInstructions, PremiumPrice), FromHtmlOptions.ModeCompact);
            tokenInstructionsView.TextFormatted = tokenInstructions;

            premiumOkView.Visibility = ViewStates.Gone;
            premiumErrorView.Visibility = ViewStates.Gone;

            // The text-changed handler is not attached yet at this point, so the button state is
            // set directly.
            tokenApplyButton.Enabled = false;

            var productId = Miscellaneous.GetPlatformPurchaseHandler(Activity).PremiumProductId;
            var purchase = repository.FindPurchase(productId);

            if (purchase != null && !purchase.IsExpired())
            {
                PopulateTokenStatusViews(purchase);
            }
        }

        /// <summary>
        /// A null purchase means a rejected token and shows the error icon with the invalid text.
        /// Otherwise the token is written into the input, which fills the field when the screen
        /// opens with a stored purchase, and the ok icon with the applied text is shown.
        /// </summary>
        private void PopulateTokenStatusViews(Purchase purchase)
        {
            // All three are hidden first so the ok and error icons never show together.
            premiumOkView.Visibility = ViewStates.Gone;
            premiumErrorView.Visibility = ViewStates.Gone;
            premiumStatusView.Visibility = ViewStates.Gone;

            if (purchase != null)
            {
                tokenInputView.Text = purchase.Token;
                premiumOkView.Visibility = ViewStates.Visible;
                premiumStatusView.Text = GetString(Resource.String.PremiumApplied);
            }
            else
            {
                premiumErrorView.Visibility = ViewStates.Visible;
                premiumStatusView.Text = GetString(Resource.String.TokenInvalid);
            }

            premiumStatusView.Visibility = ViewStates.Visible;

            // Called explicitly because PopulateViews runs before the TextChanged handler is
            // attached; after that, writing the token also triggers the handler.
            RefreshApplyTokenButton();
        }

        /// <summary>
        /// Enabled only when the text has a non-whitespace character; a field holding three spaces
        /// keeps it disabled.
        /// </summary>
        private void RefreshApplyTokenButton()
        {
            tokenApplyButton.Enabled = !string.IsNullOrWhiteSpace(tokenInputView.Text);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            systemIdCopyButton.Click += OnSystemIdCopyButtonClick;

            revolutView.Click += OnRevolutClick;
            paypalView.Click += OnPaypalClick;
            venmoView.Click += OnVenmoClick;
            cashAppView.Click += OnCashAppClick;

            tokenInputView.TextChanged += OnTokenInputViewTextChanged;
            tokenApplyButton.Click += OnTokenApplyButtonClick;
        }

        private void OnSystemIdCopyButtonClick(object sender, System.EventArgs e)
        {
            // Copies the shown ID as plain text under the localized label and confirms with a long
            // toast.
            var service = (global::Android.Content.ClipboardManager)Context.GetSystemService(Context.ClipboardService);

            var label = GetString(Resource.String.SystemIdLabel);
            var value = systemIdView.Text;
            var clip = ClipData.NewPlainText(label, value);

            service.PrimaryClip = clip;

            Toast.MakeText(Context, Resource.String.SystemIdCopiedMessage, ToastLength.Long).Show();
        }

        private void OnRevolutClick(object sender, System.EventArgs e)
        {
            LaunchUrl(RevolutUrl);
        }

        private void OnPaypalClick(object sender, System.EventArgs e)
        {
            LaunchUrl(PayPalUrl);
        }

        private void OnVenmoClick(object sender, System.EventArgs e)
        {
            LaunchUrl(VenmoUrl);
        }

        private void OnCashAppClick(object sender, System.EventArgs e)
        {
            LaunchUrl(CashAppUrl);
        }

        /// <summary>
        /// Passes the link to whichever app handles view intents for it.
        /// </summary>
        private void LaunchUrl(string url)
        {
            var intent = new Intent(Intent.ActionView);
            var data = global::Android.Net.Uri.Parse(url);
            intent.SetData(data);
            StartActivity(intent);
        }

        private void OnTokenInputViewTextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            RefreshApplyTokenButton();
        }

        private void OnTokenApplyButtonClick(object sender, System.EventArgs e)
        {
            // Trimmed so leading or trailing spaces do not reach verification.
            var manualToken = tokenInputView.Text.Trim();
            // RedeemManualToken checks and stores the token and returns null when it is rejected
            // or malformed. A blank system ID instead makes it throw BillingException, which
            // leaves this handler.
            var purchaseHandler = Miscellaneous.GetPlatformPurchaseHandlerOrDefault(Activity);
            var productId = purchaseHandler.PremiumProductId;

            var purchase = purchaseHandler.RedeemManualToken(productId, manualToken);

            if (purchase == null)
            {
                Toast.MakeText(Context, Resource.String.TokenInvalid, ToastLength.Long).Show();
            }
            else
            {
                Toast.MakeText(Context, Resource.String.PremiumApplied, ToastLength.Long).Show();
            }

            // Runs for both outcomes so the status area matches the toast.
            PopulateTokenStatusViews(purchase);
        }
    }
}
