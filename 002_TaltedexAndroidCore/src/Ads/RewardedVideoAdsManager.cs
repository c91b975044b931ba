/*
 * Relays one rewarded video ad at a time from a list, trying the next ad whenever the current one
 * fails to load. Only the targeted ad is subscribed, and its success, expiry, reward and close
 * events are forwarded unchanged. A failure advances the target and loads again until a full round
 * has failed, then raises OnLoadFailed. Resume, Pause and Destroy go to every ad in the list, not
 * just the target.
 */
using Android.App;

namespace Taltedex.Android.Core.Ads
{
    internal class RewardedVideoAdsManager
    {
        internal delegate void LoadSuccess();
        internal event LoadSuccess? OnLoadSuccess;

        internal delegate void Expired();
        internal event Expired? OnExpired;

        internal delegate void LoadFailed();
        internal event LoadFailed? OnLoadFailed;

        internal delegate void Rewarded(int amount);
        internal event Rewarded? OnRewarded;

        internal delegate void Closed();
        internal event Closed? OnClosed;

        RewardedVideoAd[] rewardedVideoAds;
        /// <summary>
        /// targetIndex is the ad whose events are forwarded and which Show plays; startLoadIndex
        /// records where the current load round began.
        /// </summary>
        int targetIndex;
        int startLoadIndex;

        internal RewardedVideoAdsManager(params RewardedVideoAd[] rewardedVideoAds)
        {
            this.rewardedVideoAds = rewardedVideoAds;
            // Targets the first ad at once, so at least one ad is required or the subscription's
            // index lookup throws.
            TargetAtIndex(0);
        }

        internal void Resume(Activity activity)
        {
            foreach (RewardedVideoAd rewardedVideoAd in rewardedVideoAds)
                rewardedVideoAd.Resume(activity);
        }

        private void TargetAtIndex(int index)
        {
            UnsubscribeFromAll();

            targetIndex = index;

            Subscribe();
        }

        private void Subscribe()
        {
            RewardedVideoAd targetRewardedVideoAd = rewardedVideoAds![targetIndex];
            targetRewardedVideoAd.OnLoadSuccess += OnRewardedVideoAdLoadSuccess;
            targetRewardedVideoAd.OnExpired += OnRewardedVideoAdExpired;
            targetRewardedVideoAd.OnLoadFailed += OnRewardedVideoAdLoadFailed;
            targetRewardedVideoAd.OnRewarded += OnRewardedVideoAdRewarded;
            targetRewardedVideoAd.OnClosed += OnRewardedVideoAdClosed;
        }

        internal void StartLoad()
        {
            startLoadIndex = targetIndex;
            Load();
        }

        private void Load() => rewardedVideoAds![targetIndex].Load();

        /// <summary>
        /// Plays the currently targeted ad, which after a successful load is the one that reported
        /// success.
        /// </summary>
        internal void Show() => rewardedVideoAds[targetIndex].Show();

        private void OnRewardedVideoAdLoadSuccess() => OnLoadSuccess?.Invoke();

        /// <summary>
        /// Expiry does not move the target; the activity reacts by starting a new load round from
        /// the same ad.
        /// </summary>
        private void OnRewardedVideoAdExpired() => OnExpired?.Invoke();

        private void OnRewardedVideoAdLoadFailed()
        {
            // With two ads and a round started at 0, a failure at 0 moves to 1 and loads it. A
            // failure at 1 wraps to 0, equal to the start, so OnLoadFailed is raised.
            int newTargetIndex = (targetIndex + 1) % rewardedVideoAds.Length;
            TargetAtIndex(newTargetIndex);

            if (newTargetIndex != startLoadIndex)
                Load();
            else
                OnLoadFailed?.Invoke();
        }

        private void OnRewardedVideoAdRewarded(int amount) => OnRewarded?.Invoke(amount);

        private void OnRewardedVideoAdClosed() => OnClosed?.Invoke();

        private void UnsubscribeFromAll()
        {
            foreach (RewardedVideoAd rewardedVideoAd in rewardedVideoAds)
            {
                rewardedVideoAd.OnLoadSuccess -= OnRewardedVideoAdLoadSuccess;
                rewardedVideoAd.OnExpired -= OnRewardedVideoAdExpired;
                rewardedVideoAd.OnLoadFailed -= OnRewardedVideoAdLoadFailed;
                rewardedVideoAd.OnRewarded -= OnRewardedVideoAdRewarded;
                rewardedVideoAd.OnClosed -= OnRewardedVideoAdClosed;
            }
        }

        internal void Pause(Activity activity)
        {
            foreach (RewardedVideoAd rewardedVideoAd in rewardedVideoAds)
                rewardedVideoAd.Pause(activity);
        }

        internal void Destroy(Activity activity)
        {
            UnsubscribeFromAll();

            foreach (RewardedVideoAd rewardedVideoAd in rewardedVideoAds)
            {
                rewardedVideoAd.Destroy(activity);
            }
        }
    }
}
