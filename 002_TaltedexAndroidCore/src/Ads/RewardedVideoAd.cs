/*
 * Base for a single rewarded video ad from one provider. Subclasses implement Load and Show and
 * report load success, expiry, failure, the reward amount and closing through the protected notify
 * methods. These raise the events the rewarded manager relays; Resume, Pause and Destroy are
 * optional lifecycle hooks.
 */
using Android.App;

namespace Taltedex.Android.Core.Ads
{
    public abstract class RewardedVideoAd
    {
        protected internal abstract void Load();

        protected internal abstract void Show();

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

        protected string AdUnitId { get; private set; }

        protected RewardedVideoAd(string adUnitId) => AdUnitId = adUnitId;

        protected internal virtual void Resume(Activity activity) { }

        protected void OnLoadSuccessNotify() => OnLoadSuccess?.Invoke();

        protected void OnExpiredNotify() => OnExpired?.Invoke();

        protected void OnLoadFailedNotify() => OnLoadFailed?.Invoke();

        /// <summary>
        /// The amount is passed through unchanged to the manager and on to the activity.
        /// </summary>
        protected void OnRewardedNotify(int amount) => OnRewarded?.Invoke(amount);

        protected void OnClosedNotify() => OnClosed?.Invoke();

        protected internal virtual void Pause(Activity activity) { }

        protected internal virtual void Destroy(Activity activity) { }
    }
}
