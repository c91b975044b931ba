/*
 * Fans calls out to a fixed list of ads handlers and builds the banner and rewarded managers from
 * them.
 */
using Android.App;

namespace Taltedex.Android.Core.Ads
{
    public class AdsHandlersManager
    {
        private readonly AdsHandler[] adsHandlers;

        /// <summary>
        /// The handler order is the failover order: the managers built below try the ad from the
        /// first handler first.
        /// </summary>
        public AdsHandlersManager(params AdsHandler[] adsHandlers) => this.adsHandlers = adsHandlers;

        internal void Initialize()
        {
            foreach (AdsHandler adsHandler in adsHandlers)
                adsHandler.Initialize();
        }

        internal void OnActivityCreate(Activity activity)
        {
            foreach (AdsHandler adsHandler in adsHandlers)
                adsHandler.OnActivityCreate(activity);
        }

        internal BannerAdsManager CreateBannerAdsManager(Activity activity)
        {
            int adsHandlersCount = adsHandlers.Length;

            // Each handler contributes exactly one ad at its own index, so the managers see as
            // many ads as there are handlers. At least one handler is needed, since both managers
            // index element 0 when constructed.
            BannerAd[] bannerAds = new BannerAd[adsHandlersCount];

            for (int i = 0; i < adsHandlersCount; i++)
            {
                BannerAd bannerAd = adsHandlers[i].CreateBannerAd(activity);
                bannerAds[i] = bannerAd;
            }

            return new BannerAdsManager(activity, bannerAds);
        }

        internal RewardedVideoAdsManager CreateRewardedVideoAdsManager(Activity activity)
        {
            int adsHandlersCount = adsHandlers.Length;

            RewardedVideoAd[] rewardedVideoAds = new RewardedVideoAd[adsHandlersCount];

            for (int i = 0; i < adsHandlersCount; i++)
            {
                RewardedVideoAd rewardedVideoAd = adsHandlers[i].GetRewardedVideoAdInstance(activity);
                rewardedVideoAds[i] = rewardedVideoAd;
            }

            return new RewardedVideoAdsManager(rewardedVideoAds);
        }
    }
}
