/*
 * Base activity that places a banner ad in its layout and tracks whether the premium purchase is
 * active. OnCreate gets the repository and notifies every ads handler. SetContentView then builds
 * the banner inside the container view and subscribes to purchase events, and OnPostCreate reads
 * the stored premium purchase and starts the banner load. Afterwards the repository's save and
 * delete events update the premium status, and subclasses react through OnPremiumActiveChange.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Ads
{
    using Resource = _Microsoft.Android.Resource.Designer.Resource;

    abstract class AdActivity : AppCompatActivity
    {
        private bool isPremiumActivated;
        BannerAdsManager? bannerAdsManager;
        private Storage.Repository? repository;

        /// <summary>
        /// Subclasses whose layout uses another container ID override this; the container must
        /// exist in the layout passed to SetContentView.
        /// </summary>
        protected virtual int BannerAdViewContainerId => Resource.Id.BannerAdViewContainer;

        protected bool IsPremiumActivated
        {
            get => isPremiumActivated;
            private set
            {
                var oldValue = IsPremiumActivated;

                isPremiumActivated = value;

                // The hook only runs on a real change; since the field starts false, a startup
                // without premium never calls it.
                if (oldValue != value)
                    OnPremiumActiveChange(value);
            }
        }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            repository = Repository.GetInstance();

            Miscellaneous.GetAdsHandlersManager(this).OnActivityCreate(this);
        }

        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);

            // Views are referenced only after the layout is inflated, because the banner container
            // is looked up in it.
            ReferenceViews();

            repository!.OnPurchaseSaved += OnPurchaseSaved;
            repository!.OnPurchaseDeleted += OnPurchaseDeleted;
        }

        private void ReferenceViews()
        {
            ViewGroup bannerAdViewContainer = FindViewById<ViewGroup>(BannerAdViewContainerId)!;

            var bannerAdsManager = Miscellaneous.GetAdsHandlersManager(this).CreateBannerAdsManager(this);

            var bannerAds = bannerAdsManager.View;

            bannerAds!.LayoutParameters = new ViewGroup.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                ViewGroup.LayoutParams.WrapContent);

            bannerAdViewContainer.AddView(bannerAds);

            this.bannerAdsManager = bannerAdsManager;
            bannerAdsManager.OnLoadSuccess += OnBannerAdLoadSuccess;
            bannerAdsManager.OnLoadFailed += OnBannerAdLoadFailed;
        }

        protected override void OnPostCreate(Bundle? savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            string productId = Miscellaneous.GetPlatformPurchaseHandlerOrDefault(this).PremiumProductId;
            Purchase? premiumProduct = repository!.FindPurchase(productId);
            // Premium counts as active only if a purchase with the premium product ID is stored
            // and not expired.
            IsPremiumActivated = premiumProduct != null && !Storage.Miscellaneous.IsExpired(premiumProduct);

            LoadBannerAd();
        }

        protected virtual void OnPremiumActiveChange(bool isActive) { }

        private void LoadBannerAd() => bannerAdsManager!.StartLoad();

        private void OnBannerAdLoadSuccess() => bannerAdsManager!.View!.Visibility = ViewStates.Visible;

        private void OnBannerAdLoadFailed() => bannerAdsManager!.View!.Visibility = ViewStates.Gone;

        private void OnPurchaseSaved(Purchase purchase)
        {
            string productId = Miscellaneous.GetPlatformPurchaseHandlerOrDefault(this).PremiumProductId;
            // Saves for other products are ignored; a saved premium purchase sets the status from
            // its expiry.
            if (purchase.ProductId == productId)
                IsPremiumActivated = purchase != null && !Storage.Miscellaneous.IsExpired(purchase);
        }

        private void OnPurchaseDeleted(string productId)
        {
            if (Miscellaneous.GetPlatformPurchaseHandlerOrDefault(this).PremiumProductId == productId)
                IsPremiumActivated = false;
        }

        protected override void OnDestroy()
        {
            repository!.OnPurchaseSaved -= OnPurchaseSaved;
            repository!.OnPurchaseDeleted -= OnPurchaseDeleted;

            bannerAdsManager!.OnLoadSuccess -= OnBannerAdLoadSuccess;
            bannerAdsManager!.OnLoadFailed -= OnBannerAdLoadFailed;
            // Handlers are removed first, then each banner ad gets its Destroy call with this
            // activity.
            bannerAdsManager!.Destroy(this);

            base.OnDestroy();
        }
    }
}
