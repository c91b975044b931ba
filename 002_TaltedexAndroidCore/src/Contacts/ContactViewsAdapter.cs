/*
 * Creates contact rows for a recycler adapter with action-mode support, and each holder wraps a
 * ContactView built in code.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using static Android.Views.ViewGroup;

namespace Taltedex.Android.Core.Contacts
{
    internal class ContactViewsAdapter : ActionModeEntityViewsAdapter<Contact>
    {
        internal ContactViewsAdapter(Activity activity) : base(activity) { }

        protected override EntityViewHolder<Contact> OnCreateViewHolder(Context context)
        {
            // Rows are built with the adapter's Activity rather than the passed context. They fill
            // the width, wrap their height, and get 4 dp margins above and below, a white
            // background and a 4 dp elevation. The casts to int drop any fractional pixel.
            ContactView contactView = new ContactView(Activity);
            var layoutParams = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.TopMargin = (int)Core.Miscellaneous.DpToPx(Activity, 4);
            layoutParams.BottomMargin = (int)Core.Miscellaneous.DpToPx(Activity, 4);
            contactView.LayoutParameters = layoutParams;
            contactView.SetBackgroundColor(Color.White);
            ViewCompat.SetElevation(contactView, Core.Miscellaneous.DpToPx(Activity, 4));
            return new EntityViewHolder<Contact>(contactView);
        }
    }
}
