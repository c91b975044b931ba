/*
 * Builds the rows of the group list. Each holder wraps a full-width CheckableGroupView with 4dp
 * vertical margins, a white background and 4dp elevation.
 */
using Android.App;
using Android.Graphics;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Groups
{
	class CheckableGroupViewsAdapter : ActionModeEntityViewsAdapter<CheckableGroup>
	{
		internal bool IsPicking { get; set; }

		internal CheckableGroupViewsAdapter(Activity activity) :
			base(activity)
		{}

		protected override EntityViewHolder<CheckableGroup> OnCreateViewHolder(global::Android.Content.Context context)
		{
			// IsPicking is read only when a row is created, so rows made earlier keep their
			// checkbox visibility when it changes.
			var view = new CheckableGroupView(Activity!)
			{
				IsCheckVisible = IsPicking
			};
			var layoutParams = new RecyclerView.LayoutParams(
				ViewGroup.LayoutParams.MatchParent,
				ViewGroup.LayoutParams.WrapContent);
			layoutParams.TopMargin = (int)Core.Miscellaneous.DpToPx(Activity!, 4);
			layoutParams.BottomMargin = (int)Core.Miscellaneous.DpToPx(Activity!, 4);
			view.LayoutParameters = layoutParams;
			view.SetBackgroundColor(Color.White);
			ViewCompat.SetElevation(view, Core.Miscellaneous.DpToPx(Activity!, 4));

			return new EntityViewHolder<CheckableGroup>(view);
		}
	}
}
