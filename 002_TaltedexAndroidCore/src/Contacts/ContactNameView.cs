/*
 * Shows a contact's name in a text view inflated into this frame, redrawing whenever ContactName
 * is assigned. A real name is shown in bold, and a missing one is replaced by a localized
 * placeholder string in italics.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Contacts
{
    public class ContactNameView : FrameLayout
    {
        private TextView nameView;

        private string? contactName;
        internal string? ContactName
        {
            get { return contactName; }
            set
            {
                contactName = value;
                PopulateViews();
            }
        }

        public ContactNameView(Context context) : base(context) { Initialize(); }

        public ContactNameView(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }

        public ContactNameView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Initialize(); }

        /// <summary>
        /// Runs from each constructor, so nameView is set before the ContactName setter can use it.
        /// </summary>
        private void Initialize()
        {
            LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            View view = layoutInflater.Inflate(Resource.Layout.ContactNameView, this);

            nameView = view.FindViewById<TextView>(Resource.Id.ContactNameViewName);
        }

        private void PopulateViews()
        {
            // Null, empty or whitespace-only names take the placeholder. For example "  " shows
            // the placeholder in italics, while "Ann" is shown as it is in bold.
            if (string.IsNullOrWhiteSpace(ContactName))
            {
                nameView.SetText(Resource.String.ContantNameUndeclared);
                nameView.Typeface = Typeface.DefaultFromStyle(TypefaceStyle.Italic);
            }
            else
            {
                nameView.Text = ContactName;
                nameView.Typeface = Typeface.DefaultBold;
            }
        }
    }
}
