/*
 * Shows one MessageRecipient as a list row. The constructor inflates a layout into the view and
 * keeps references to its child views. OnEntityChanged copies each entity field into those
 * children whenever the bound entity changes. The selected state swaps the row's background
 * drawable, so selection shows without any other state.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Messages;
using static Taltedex.Android.Core.Resource.Drawable;
using static Taltedex.Android.Core.Resource.Id;
using static Taltedex.Android.Core.Resource.Layout;

namespace Taltedex.Android.Core.Messages
{
    internal class MessageRecipientView : EntityView<MessageRecipient>
    {
        private ContactIconView recipientIconView;
        private ContactNameView recipientNameView;
        private TextView recipientResourceView;
        private TextView sentAtView;
        private MessageStatusView statusView;

        public override bool Selected
        { 
            get
            {
                return base.Selected;
            }

            set
            {
                // The base setter runs first, so the Selected getter below already reads the new
                // value when the drawable is chosen.
                base.Selected = value;
                int resourceId = Selected ?
                    Resource.Drawable.MessageRecipientBackgroundSelected : Resource.Drawable.MessageRecipientBackgroundUnselected;
                SetBackgroundResource(resourceId);
            }
        }

        internal MessageRecipientView(Context context) : base(context)
        {
            Initialize();
        }

        private void Initialize()
        {
            LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // Passing this as the root attaches the inflated layout to this view, so the lookups
            // below search the row's own children.
            View view = layoutInflater.Inflate(Resource.Layout.MessageRecipientView, this);
            recipientIconView = view.FindViewById<ContactIconView>(Resource.Id.MessageRecipientViewRecipientIcon);
            recipientNameView = view.FindViewById<ContactNameView>(Resource.Id.MessageRecipientViewRecipientName);
            recipientResourceView = view.FindViewById<TextView>(Resource.Id.MessageRecipientViewRecipientResource);
            sentAtView = view.FindViewById<TextView>(Resource.Id.MessageRecipientViewSentAt);
            statusView = view.FindViewById<MessageStatusView>(Resource.Id.MessageRecipientViewStatus);
        }

        internal override void OnEntityChanged(MessageRecipient entity)
        {
            recipientIconView.ContactName = entity.ContactName;
            recipientNameView.ContactName = entity.ContactName;
            recipientResourceView.Text = entity.ContactResource;
            // SentAt holds milliseconds since the Unix epoch and is shown in local time with the
            // current culture's short "g" date-time pattern. When it is null, the field is set to
            // Gone so it takes no space in the row.
            if (entity.SentAt != null)
            {
                DateTimeOffset sentAt = DateTimeOffset.FromUnixTimeMilliseconds((long)entity.SentAt);
                sentAtView.Text = sentAt.ToLocalTime().ToString("g");
                sentAtView.Visibility = ViewStates.Visible;
            }
            else
            {
                sentAtView.Visibility = ViewStates.Gone;
            }
            statusView.Status = entity.Status;
        }
    }
}
