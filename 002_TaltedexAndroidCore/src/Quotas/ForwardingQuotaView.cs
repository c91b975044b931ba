/*
 * Shows a forwarding quota count, with a warning for a low quota and another for a depleted one.
 * The QuotaCount setter redraws the count and the warnings only when the value actually changes.
 * IncreaseQuotaCount sets the final value at once, then animates the displayed number from the old
 * value to the new one over five seconds on the calling thread, ending on the exact value. The
 * count is saved to and restored from a Bundle under "QuotaCount".
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Card;
using System;
using System.Threading.Tasks;

namespace Taltedex.Android.Core.Quotas
{
    public class ForwardingQuotaView : FrameLayout
    {
        /// <summary>
        /// Counts from 1 to 19 show the low warning, and 0 or below shows the depleted warning.
        /// </summary>
        internal const int QuotaLowThreshold = 20;
        const long QuotaIncreaseAnimationDuration = 5000;

        TextView countView;
        View lowWarningView;
        View depletedWarningView;
        int quotaCount;

        internal int QuotaCount
        {
            get => this.quotaCount;
            set
            {
                // The old value is captured before assignment so that an unchanged value causes no
                // redraw.
                int quotaCount = QuotaCount;
                this.quotaCount = value;
                if (quotaCount != value)
                {
                    OnQuotaCountChange(value);
                }
            }
        }

        public ForwardingQuotaView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Foreground = Context.GetRippleForegroundDrawable();
            Initialize();
            // The backing field starts at 0, so a new view shows "0" with the depleted warning
            // until a count is set.
            PopulateCountView(QuotaCount);
            ToggleWarningViews(QuotaCount);
        }

        void Initialize()
        {
            View view = ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.ForwardingQuotaView, this);
            this.countView = view.FindViewById<TextView>(Resource.Id.ForwardingQuotaViewCount);
            this.lowWarningView = view.FindViewById<View>(Resource.Id.ForwardingQuotaViewLowWarning);
            this.depletedWarningView = view.FindViewById<View>(Resource.Id.ForwardingQuotaViewDepletedWarning);
        }

        internal void RestoreInstanceState(Bundle bundle)
        {
            // Restoring 0 triggers no change, but the constructor has already drawn that state.
            this.QuotaCount = bundle.GetInt("QuotaCount");
        }

        internal Bundle SaveInstanceState()
        {
            Bundle bundle = new Bundle();
            bundle.PutInt("QuotaCount", QuotaCount);
            return bundle;
        }

        void OnQuotaCountChange(int newQuotaCount)
        {
            PopulateCountView(newQuotaCount);
            ToggleWarningViews(newQuotaCount);
        }

        void PopulateCountView(int quotaCount)
        {
            // "N0" adds group separators and no decimals, so 12345 appears as "12,345" under an
            // en-US culture.
            this.countView.Text = quotaCount.ToString("N0");
        }

        void ToggleWarningViews(int quotaCount)
        {
            // Both warnings are hidden first, so at most one is visible afterwards.
            this.lowWarningView.Visibility = ViewStates.Gone;
            this.depletedWarningView.Visibility = ViewStates.Gone;
            if (quotaCount <= 0)
            {
                this.depletedWarningView.Visibility = ViewStates.Visible;
            }
            else if (quotaCount < QuotaLowThreshold)
            {
                this.lowWarningView.Visibility = ViewStates.Visible;
            }
        }

        internal async void IncreaseQuotaCount(int increaseBy)
        {
            int initialCount = QuotaCount;
            // QuotaCount holds the final value immediately, so SaveInstanceState already returns
            // it while the display is still animating.
            QuotaCount += increaseBy;
            long animationStarted = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long animationEnds = animationStarted + QuotaIncreaseAnimationDuration;
            int increaseBySign = Math.Sign(increaseBy);
            while (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() < animationEnds)
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                // Example: initial 10, increaseBy 50, 2500 ms elapsed gives 2500/5000*50 = 25 and
                // a display of 35. For increaseBy -30 at 1000 ms, -6 becomes 6 after Abs, stays 6
                // after Ceiling, and the sign makes it -6, so 4 is shown; taking Abs before
                // Ceiling rounds away from the start value in both directions.
                int plusQuotaCount = (int)Math.Ceiling(Math.Abs((now - animationStarted) / (double)QuotaIncreaseAnimationDuration * increaseBy)) * increaseBySign;
                int interpulatedCount = initialCount + plusQuotaCount;
                PopulateCountView(interpulatedCount);
                // Yields back to the calling context so the UI thread can handle other queued
                // work, such as drawing, between updates.
                await Task.Yield();
            }
            // The last loop pass can run slightly before the end time, so the exact final count is
            // drawn once more.
            PopulateCountView(QuotaCount);
        }
    }
}
