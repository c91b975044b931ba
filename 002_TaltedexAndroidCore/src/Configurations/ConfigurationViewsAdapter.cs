/*
 * Creates the row views for the configurations list. Each holder wraps a new ConfigurationView
 * that is full width and content height, has equal top and bottom margins, a white background and
 * elevation, so each row sits apart as a raised card.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Configurations {
    class ConfigurationViewsAdapter : ActionModeEntityViewsAdapter<Configuration> {

        internal ConfigurationViewsAdapter(Activity activity) : base(activity) { }

        protected override EntityViewHolder<Configuration> OnCreateViewHolder(Context context) {
            var configurationView = new ConfigurationView(Activity);
            // The (int) cast truncates a fractional pixel margin, so 10.5 becomes 10.
            configurationView.LayoutParameters = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) {
                TopMargin = (int)Core.Miscellaneous.DpToPx(Activity, 4),
                BottomMargin = (int)Core.Miscellaneous.DpToPx(Activity, 4)
            };
            // The opaque background gives the view an outline, which Android uses to draw the
            // elevation shadow.
            configurationView.SetBackgroundColor(Color.White);
            ViewCompat.SetElevation(configurationView, Core.Miscellaneous.DpToPx(Activity, 4));

            return new EntityViewHolder<Configuration>(configurationView);
        }

    }
}
