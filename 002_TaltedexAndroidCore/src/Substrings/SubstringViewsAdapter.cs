/*
 * Supplies SubstringView rows to a RecyclerView, built on the action-mode entity adapter base.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using System.Linq;

namespace Taltedex.Android.Core.Substrings
{
    internal class SubstringViewsAdapter : ActionModeEntityViewsAdapter<Substring>
    {
        internal SubstringViewsAdapter (Activity activity) : base (activity)
        {
            // empty
        }

        /// <summary>
        /// Each row is a new SubstringView created from the Activity rather than the context
        /// argument. It fills the width and wraps its height, with 4 dp top and bottom margins, a
        /// white background and 4 dp elevation, all converted with DpToPx. The holder wraps that
        /// view.
        /// </summary>
        protected override EntityViewHolder<Substring> OnCreateViewHolder (Context context)
        {
            SubstringView view = new SubstringView (Activity);
            AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams layoutParams = new AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams (ViewGroup.LayoutParams.MatchParent,
                ViewGroup.LayoutParams.WrapContent)
            {
                TopMargin = (int) Miscellaneous.DpToPx (Activity, 4f),
                BottomMargin = (int) Miscellaneous.DpToPx (Activity, 4f)
            };
            view.LayoutParameters = layoutParams;
            view.SetBackgroundColor (Color.White);
            ViewCompat.SetElevation (view, Miscellaneous.DpToPx (Activity, 4f));

            EntityViewHolder<Substring> viewHolder = new EntityViewHolder<Substring> (view);

            return viewHolder;
        }

        internal override void AddRange (params AdapterItem<Substring>[] items)
        {
            // New items are first added through the base adapter.
            base.AddRange (items);

            this.OrderBy (item => item.Entity.OrderIndex);
        }
    }
}
