/*
 * Displays one contact match as a formatted label and builds the list items for it. When an entity
 * is bound, ContactMatchView escapes the match text and picks an HTML format string from the exact
 * combination of position flags. It then renders the result into its TextView.
 * ContactMatchViewsAdapter creates one such view per holder and styles it with margins, a white
 * background and elevation.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using AndroidX.Core.View;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using AndroidView = Android.Views.View;
using AndroidViewGroup = Android.Views.ViewGroup;
using AndroidLayoutInflater = Android.Views.LayoutInflater;
using Resource = _Microsoft.Android.Resource.Designer.Resource;
using RecyclerViewWidget = AndroidX.RecyclerView.Widget.RecyclerView;
using Storage = Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.ContactMatches
{
    internal class ContactMatchView : EntityView<ContactMatch>
    {
        private TextView? matchView;

        public ContactMatchView(Context context) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// Inflates the layout with this view as its parent, so the label lives inside this view.
        /// The label is looked up once here for later binding.
        /// </summary>
        private void Initialize()
        {
            AndroidView view = ((AndroidLayoutInflater)Context!.GetSystemService(Context.LayoutInflaterService)!).Inflate(Resource.Layout.ContactMatchView, this)!;

            matchView = view.FindViewById<TextView>(Resource.Id.ContactMatchViewMatchLabel);
        }

        internal override void OnEntityChanged(ContactMatch entity)
        {
            // Escaping keeps characters such as < or & in the match from being read as markup when
            // the text is inserted into the HTML format string.
            string? escapedMatch = Html.EscapeHtml(entity.Match);

            string resourceString;
            // Flags are compared for exact equality, not tested bit by bit. Start together with
            // Middle selects the start-middle format, while Start alone selects the start format.
            // Any combination not listed here throws.
            if (entity.Positions == Storage.ContactMatch.Positions.Start)
                resourceString = Context!.GetString(Resource.String.ContactMatchMatchLabelStartFormatHtml, escapedMatch)!;
            else if (entity.Positions == (Storage.ContactMatch.Positions.Start | Storage.ContactMatch.Positions.Middle))
                resourceString = Context!.GetString(Resource.String.ContactMatchMatchLabelStartMiddleFormatHtml, escapedMatch)!;
            else if (entity.Positions == (Storage.ContactMatch.Positions.Everywhere))
                resourceString = Context!.GetString(Resource.String.ContactMatchMatchLabelAnywhereFormatHtml, escapedMatch)!;
            else if (entity.Positions == (Storage.ContactMatch.Positions.Middle | Storage.ContactMatch.Positions.End))
                resourceString = Context!.GetString(Resource.String.ContactMatchMatchLabelMiddleEndFormatHtml, escapedMatch)!;
            else if (entity.Positions == (Storage.ContactMatch.Positions.End))
                resourceString = Context!.GetString(Resource.String.ContactMatchMatchLabelEndFormatHtml, escapedMatch)!;
            else if (entity.Positions == (Storage.ContactMatch.Positions.Middle))
                resourceString = Context!.GetString(Resource.String.ContactMatchMatchLabelMiddleFormatHtml, escapedMatch)!;
            else if (entity.Positions == (Storage.ContactMatch.Positions.Start | Storage.ContactMatch.Positions.End))
                resourceString = Context!.GetString(Resource.String.ContactMatchMatchLabelStartEndFormatHtml, escapedMatch)!;
            else
                throw new InvalidOperationException("Invalid contact match position state.");

            // Compact mode parses the chosen format's markup into styled text for the label.
            ISpanned? spanned = Html.FromHtml(resourceString, FromHtmlOptions.ModeCompact);
            matchView!.TextFormatted = spanned!;
        }
    }

    internal class ContactMatchViewsAdapter : ActionModeEntityViewsAdapter<ContactMatch>
    {
        internal ContactMatchViewsAdapter(global::Android.App.Activity activity) : base(activity)
        { }

        protected override EntityViewHolder<ContactMatch> OnCreateViewHolder(Context context)
        {
            // The view is built from the adapter's Activity rather than from the context argument.
            // Margins of 4 dp above and below and an elevation of 4 dp are converted to pixels, so
            // each item sits raised above the list with space around it.
            ContactMatchView view = new ContactMatchView(Activity);
            RecyclerViewWidget.LayoutParams layoutParams = new RecyclerViewWidget.LayoutParams(AndroidViewGroup.LayoutParams.MatchParent, AndroidViewGroup.LayoutParams.WrapContent);
            layoutParams.TopMargin = (int)Activity.DpToPx(4);
            layoutParams.BottomMargin = (int)Activity.DpToPx(4);
            view.LayoutParameters = layoutParams;
            view.SetBackgroundColor(Color.White);
            ViewCompat.SetElevation(view, Activity.DpToPx(4));

            return new EntityViewHolder<ContactMatch>(view);
        }
    }
}
