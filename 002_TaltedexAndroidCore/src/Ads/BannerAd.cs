/*
 * Base for a single banner from one provider. Subclasses set View, implement Load and report the
 * outcome through the two notify methods, which raise the events the banner manager listens to;
 * Destroy is an optional cleanup hook.
 */
using Android.App;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Ads
{
    public abstract class BannerAd
    {
        protected internal abstract void Load();

        internal delegate void LoadSuccess();
        internal event LoadSuccess? OnLoadSuccess;

        internal delegate void LoadFailed();
        internal event LoadFailed? OnLoadFailed;

        protected string AdUnitId { get; private set; }

        protected internal View? View { get; protected set; }

        protected BannerAd(string adUnitId) => AdUnitId = adUnitId;

        protected void OnLoadSuccessNotify() => OnLoadSuccess?.Invoke();

        protected void OnLoadFailedNotify() => OnLoadFailed?.Invoke();

        protected internal virtual void Destroy(Activity activity) { }
    }
}
