/*
 * Creates the row views for a recycler list of message recipients. Each row is a
 * MessageRecipientView that spans the parent's width, sizes its height to its content and gets 4
 * dp of padding on every side, wrapped in a generic EntityViewHolder.
 */
using Android.App;
using Android.Content;
using Taltedex.Android.Core.Messages;
using Taltedex.Android.Core.Recycling;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace Taltedex.Android.Core.Messages
{
    internal class MessageRecipientsAdapter : EntityViewsAdapter<MessageRecipient>
    {
        internal MessageRecipientsAdapter(Activity activity) : base(activity) { }

        protected override EntityViewHolder<MessageRecipient> OnCreateViewHolder(Context context)
        {
            MessageRecipientView itemView = new MessageRecipientView(Activity);
            itemView.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            int padding = (int)Miscellaneous.DpToPx(Activity, 4);
            itemView.SetPadding(padding, padding, padding, padding);
            return new EntityViewHolder<MessageRecipient>(itemView);
        }
    }
}
