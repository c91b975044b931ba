/*
 * Renders one contact as a list row by composing an icon view, a name view and a phone-number text
 * view from an inflated layout. When the base class reports a new entity, the contact's name feeds
 * both the icon and the name view, and its Resource field fills the phone-number text.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Telecom;
using Android.Util;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Recycling;
using static Android.Views.ViewGroup;

namespace Taltedex.Android.Core.Contacts
{
    public class ContactView : EntityView<Contact>
    {
        private ContactIconView iconView;
        private ContactNameView nameView;
        private TextView phoneNumberView;

        public ContactView(Context context) : base(context) { Initialize(); }

        public ContactView(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }

        public ContactView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Initialize(); }

        private void Initialize()
        {
            LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            View view = layoutInflater.Inflate(Resource.Layout.ContactView, this);

            iconView = view.FindViewById<ContactIconView>(Resource.Id.ContactViewIcon);
            nameView = view.FindViewById<ContactNameView>(Resource.Id.ContactViewName);
            phoneNumberView = view.FindViewById<TextView>(Resource.Id.ContactViewPhoneNumber);
        }

        internal override void OnEntityChanged(Contact? entity)
        {
            // A null entity passes null to all three views, giving the unknown icon, the
            // placeholder name and empty number text.
            iconView.ContactName = entity?.Name;
            nameView.ContactName = entity?.Name;
            phoneNumberView.Text = entity?.Resource;
        }
    }
}
