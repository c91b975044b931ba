using System;
using Taltedex.Android.Core.Ads;
using Taltedex.Android.Core.Marketing;

namespace Taltedex.Android.Independent
{
    class IndependentMainApplication : Core.MainApplication
    {
        /// <summary>
        /// Android runtime calls this constructor to wrap an existing Java peer; the handle and
        /// ownership must pass straight to the base.
        /// </summary>
        public IndependentMainApplication(IntPtr handle, global::Android.Runtime.JniHandleOwnership transer) : base(handle, transer) 
        { 
        }

        protected override MarketingHandler InitializeMarketingHandler()
        {
            return new Marketing.IndependentMarketingHandler(this);
        }

        protected override Core.Billing.PurchaseHandler InitializePurchaseHandler()
        {
            return new Billing.IndependentPurchaseHandler(this);
        }

        /// <summary>
        /// Only the AdMob handler is registered, so the manager has exactly one ads source in this
        /// edition.
        /// </summary>
        protected override AdsHandlersManager InitializeAdsHandlersManager()
        {
            var adMobAdsHandler = new Ads.IndependentAdMobAdsHandler(this);
            return new AdsHandlersManager(new AdsHandler[] { adMobAdsHandler });
        }

        protected override Core.Sideload.SideloadHandler InitializeSideloadHandler()
        {
            return new Sideload.IndependentSideloadHandler(this);
        }
    }
}
