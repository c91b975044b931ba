/*
 * Extends the banner activity with a rewarded video ad whose progress is exposed as a state.
 * OnCreate builds the rewarded manager from the ads handlers and subscribes to its events. Load
 * success moves the state to Ready, failure moves it to Failed, and expiry triggers a fresh load.
 * Closing reloads unless premium is active, in which case the state returns to Idle. Resume and
 * pause are forwarded to the manager before the base lifecycle calls.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.Ads
{
    abstract class RewardedVideoAdActivity : AdActivity
    {
        /// <summary>
        /// Starts at Idle, the enum's default value, so no change hook fires until the first load.
        /// </summary>
        private RewardedVideoAdState currentRewardedVideoAdState;
        RewardedVideoAdsManager? rewardedVideoAdsManager;

        protected RewardedVideoAdState CurrentRewardedVideoAdState
        {
            get => currentRewardedVideoAdState;
            private set
            {
                var oldValue = CurrentRewardedVideoAdState;

                currentRewardedVideoAdState = value;

                if (oldValue != value)
                    OnRewardedVideoAdStateChange(value);
            }
        }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var adsHandlersManager = Miscellaneous.GetAdsHandlersManager(this);
            rewardedVideoAdsManager = adsHandlersManager.CreateRewardedVideoAdsManager(this);
            rewardedVideoAdsManager.OnLoadSuccess += OnRewardedVideoAdLoadSuccess;
            rewardedVideoAdsManager.OnExpired += OnRewardedVideoAdExpired;
            rewardedVideoAdsManager.OnLoadFailed += OnRewardedVideoAdLoadFailed;
            rewardedVideoAdsManager.OnRewarded += OnRewardedVideoAdRewarded;
            rewardedVideoAdsManager.OnClosed += OnRewardedVideoAdClosed;
        }

        protected override void OnPostCreate(Bundle? savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            // base.OnPostCreate has already read the premium status, so this check sees the stored
            // purchase.
            if (!IsPremiumActivated)
                LoadRewardedVideoAd();
        }

        protected override void OnResume()
        {
            rewardedVideoAdsManager!.Resume(this);

            base.OnResume();
        }

        protected override void OnPremiumActiveChange(bool isActive)
        {
            base.OnPremiumActiveChange(isActive);

            // Losing premium starts a load. Gaining it changes nothing here; the state only drops
            // to Idle when an ad closes while premium is active.
            if (!isActive)
                LoadRewardedVideoAd();
        }

        protected void LoadRewardedVideoAd()
        {
            // State is set before the load starts, so a synchronous result from the manager still
            // ends in Ready or Failed rather than being overwritten with Loading.
            CurrentRewardedVideoAdState = RewardedVideoAdState.Loading;
            rewardedVideoAdsManager!.StartLoad();
        }

        protected virtual void OnRewardedVideoAdStateChange(RewardedVideoAdState state) { }

        /// <summary>
        /// Shows whichever ad the manager currently targets, regardless of the current state.
        /// </summary>
        protected void ShowRewardedVideoAd() => rewardedVideoAdsManager!.Show();

        private void OnRewardedVideoAdLoadSuccess() => CurrentRewardedVideoAdState = RewardedVideoAdState.Ready;

        private void OnRewardedVideoAdExpired() => LoadRewardedVideoAd();

        private void OnRewardedVideoAdLoadFailed() => CurrentRewardedVideoAdState = RewardedVideoAdState.Failed;

        protected virtual void OnRewardedVideoAdRewarded(int amount) { }

        protected virtual void OnRewardedVideoAdClosed()
        {
            if (!IsPremiumActivated)
                LoadRewardedVideoAd();
            else
                CurrentRewardedVideoAdState = RewardedVideoAdState.Idle;
        }

        protected override void OnPause()
        {
            rewardedVideoAdsManager!.Pause(this);

            base.OnPause();
        }


        protected override void OnDestroy()
        {
            rewardedVideoAdsManager!.OnLoadSuccess -= OnRewardedVideoAdLoadSuccess;
            rewardedVideoAdsManager!.OnExpired -= OnRewardedVideoAdExpired;
            rewardedVideoAdsManager!.OnLoadFailed -= OnRewardedVideoAdLoadFailed;
            rewardedVideoAdsManager!.OnRewarded -= OnRewardedVideoAdRewarded;
            rewardedVideoAdsManager!.OnClosed -= OnRewardedVideoAdClosed;
            rewardedVideoAdsManager!.Destroy(this);

            base.OnDestroy();
        }

        protected enum RewardedVideoAdState
        {
            Idle,
            Loading,
            Ready,
            Failed
        }

    }
}
