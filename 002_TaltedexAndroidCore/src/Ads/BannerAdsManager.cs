/*
 * Shows one banner ad at a time inside its own frame. When the shown ad fails to load, it switches
 * to the next ad and loads it, until every ad has failed once in a round.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Ads
{
    internal class BannerAdsManager
    {
        internal delegate void LoadSuccess();
        internal event LoadSuccess? OnLoadSuccess;

        internal delegate void LoadFailed();
        internal event LoadFailed? OnLoadFailed;

        /// <summary>
        /// targetIndex is the ad currently shown and listened to; startLoadIndex is where the
        /// current load round began and marks when every ad has been tried.
        /// </summary>
        BannerAd[] bannerAds;
        int targetIndex, startLoadIndex;
        internal FrameLayout? View { get; private set; }

        internal BannerAdsManager(Context context, params BannerAd[] bannerAds)
        {
            this.bannerAds = bannerAds;

            View = new FrameLayout(context);

            View.LayoutParameters = new ViewGroup.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            TargetAtIndex(0);
        }

        private void TargetAtIndex(int index)
        {
            // Only the target ad stays subscribed, so results from ads that are no longer shown
            // are ignored.
            UnsubscribeFromAll();

            targetIndex = index;

            BannerAd bannerAd = bannerAds[targetIndex];
            View!.RemoveAllViews();
            View!.AddView(bannerAd.View!);

            Subscribe();
        }

        private void Subscribe()
        {
            BannerAd targetBannerAd = bannerAds![targetIndex];
            targetBannerAd.OnLoadSuccess += OnBannerAdLoadSuccess;
            targetBannerAd.OnLoadFailed += OnBannerAdLoadFailed;
        }

        internal void StartLoad()
        {
            startLoadIndex = targetIndex;
            Load();
        }

        private void Load() => bannerAds![targetIndex].Load();

        private void OnBannerAdLoadSuccess() => OnLoadSuccess?.Invoke();

        private void OnBannerAdLoadFailed()
        {
            // Advances cyclically. With three ads and a round started at 1, failures go 1 to 2, 2
            // to 0, then 0 to 1. That equals the start, so loading stops, OnLoadFailed is raised
            // and ad 1 stays in the frame.
            int newTargetIndex = (targetIndex + 1) % bannerAds.Length;
            TargetAtIndex(newTargetIndex);

            if (newTargetIndex != startLoadIndex)
                Load();
            else
                OnLoadFailed?.Invoke();
        }

        private void UnsubscribeFromAll()
        {
            foreach (BannerAd bannerAd in bannerAds)
            {
                bannerAd.OnLoadSuccess -= OnBannerAdLoadSuccess;
                bannerAd.OnLoadFailed -= OnBannerAdLoadFailed;
            }
        }

        internal void Destroy(Activity activity)
        {
            UnsubscribeFromAll();

            foreach (BannerAd bannerAd in bannerAds)
            {
                bannerAd.Destroy(activity);
            }
        }
    }
}
