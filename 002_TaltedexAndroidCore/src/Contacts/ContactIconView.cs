/*
 * Shows a contact avatar: a frame inflated from a layout holding an icon image and a one-letter
 * initial. Assigning ContactName redraws at once, choosing the known or unknown drawable and
 * showing or hiding the initial. Every constructor inflates first, so the child views exist before
 * any assignment.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Contacts
{
    public class ContactIconView : FrameLayout
    {
        private ImageView iconView;
        private TextView initialView;

        private string? contactName;
        internal string? ContactName
        {
            get { return contactName; }
            // The setter stores the value and then repopulates, so each assignment refreshes the
            // views, even when the name is unchanged.
            set
            {
                contactName = value;
                PopulateViews();
            }
        }

        public ContactIconView(Context context) : base(context)
        {
            Initialize();
        }

        public ContactIconView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ContactIconView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            View view = layoutInflater.Inflate(Resource.Layout.ContactIconView, this);

            iconView = view.FindViewById<ImageView>(Resource.Id.ContactIconViewIcon);
            initialView = view.FindViewById<TextView>(Resource.Id.ContactIconViewInitial);
        }

        private void PopulateViews()
        {
            // Null, empty or all-whitespace names count as unknown. The initial is hidden with
            // Invisible, which keeps its layout space.
            if (string.IsNullOrWhiteSpace(ContactName))
            {
                iconView.SetImageResource(Resource.Drawable.ContactUnknown);
                initialView.Visibility = ViewStates.Invisible;
            }
            else
            {
                iconView.SetImageResource(Resource.Drawable.ContactKnown);
                initialView.Text = ContactName.Substring(0, 1);
                initialView.Visibility = ViewStates.Visible;
            }
        }
    }
}
