// Stand-in for the AdMob ads handler (Taltedex.Android.Ads.AdMob): the ad service can't be had, so every banner and rewarded load fails (no fill).
using Android.App;
using Android.Content;
using Android.Widget;
using Taltedex.Android.Core.Ads;

namespace Taltedex.Android.Ads.AdMob
{
	public class AdMobAdsHandler : AdsHandler
	{
		public AdMobAdsHandler (Context context) : base (context) { }

		protected override BannerAd CreateBannerAd (Activity activity) => new AdMobBannerAd (BannerAdUnitId!, activity);

		protected override RewardedVideoAd GetRewardedVideoAdInstance (Activity activity) => new AdMobRewardedVideoAd (RewardedAdUnitId!);

		class AdMobBannerAd : BannerAd
		{
			internal AdMobBannerAd (string adUnitId, Activity activity) : base (adUnitId) => View = new FrameLayout (activity);

			protected override void Load () => OnLoadFailedNotify ();
		}

		class AdMobRewardedVideoAd : RewardedVideoAd
		{
			internal AdMobRewardedVideoAd (string adUnitId) : base (adUnitId) { }

			protected override void Load () => OnLoadFailedNotify ();

			/// <summary>Nothing ever loads, so there is nothing to show.</summary>
			protected override void Show () { }
		}
	}
}
