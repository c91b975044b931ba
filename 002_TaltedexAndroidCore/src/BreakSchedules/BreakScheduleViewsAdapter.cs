/*
 * Builds each recycled row as a BreakScheduleView with full width and content height, vertical
 * margins and elevation from Miscellaneous.DpToPx(Activity, 4), and a white background. It then
 * wraps the view in an EntityViewHolder for the action-mode adapter base.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.BreakSchedules
{
    class BreakScheduleViewsAdapter : ActionModeEntityViewsAdapter<BreakSchedule>
    {
        internal BreakScheduleViewsAdapter(Activity activity) : base(activity)
        {

        }

        protected override EntityViewHolder<BreakSchedule> OnCreateViewHolder(Context context)
        {
            var view = new BreakScheduleView(Activity);

            // -1 and -2 are the Android MATCH_PARENT and WRAP_CONTENT values.
            var layoutParams = new RecyclerView.LayoutParams(width: -1, height: -2);
            layoutParams.TopMargin = (int)Miscellaneous.DpToPx(Activity, 4);
            layoutParams.BottomMargin = (int)Miscellaneous.DpToPx(Activity, 4);

            view.LayoutParameters = layoutParams;
            view.SetBackgroundColor(global::Android.Graphics.Color.White);
            ViewCompat.SetElevation(view, Miscellaneous.DpToPx(Activity, 4));

            return new EntityViewHolder<BreakSchedule>(view);
        }
    }
}
