using Android.Content;
using Taltedex.Android.Ads.AdMob;

namespace Taltedex.Android.Independent.Ads
{
    class IndependentAdMobAdsHandler : AdMobAdsHandler
    {
        internal IndependentAdMobAdsHandler(Context context) : base(context)
        {
            // IDs come from string resources, so each build can supply its own values without code
            // changes.
            ApplicationId = context.GetString(Resource.String.ad_mob_app_id);
            BannerAdUnitId = context.GetString(Resource.String.banner_ad_unit_id);
            RewardedAdUnitId = context.GetString(Resource.String.rewarded_ad_unit_id);
        }
    }
}
