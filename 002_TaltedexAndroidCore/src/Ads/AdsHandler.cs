/*
 * Base for one ad provider. It keeps the context and the IDs that subclasses fill in, and offers
 * optional initialization and per-activity hooks. Subclasses must create a banner ad and supply a
 * rewarded video ad for an activity.
 */
using Android.App;
using Android.Content;
using AndroidX.Preference;

namespace Taltedex.Android.Core.Ads
{
    public abstract class AdsHandler
    {
        protected string? ApplicationId { get; set; }

        protected string? BannerAdUnitId { get; set; }

        protected string? RewardedAdUnitId { get; set; }

        protected Context Context { get; private set; }

        protected AdsHandler(Context context) => Context = context;

        protected internal virtual void Initialize() { }

        protected internal virtual void OnActivityCreate(Activity activity) { }

        protected internal abstract BannerAd CreateBannerAd(Activity activity);

        protected internal abstract RewardedVideoAd GetRewardedVideoAdInstance(Activity activity);
    }
}
