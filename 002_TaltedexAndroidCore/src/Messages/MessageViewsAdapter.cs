/*
 * Adapter that builds MessageView rows for the action-mode message list. It keeps the rows ordered
 * by ReceivedOn, newest first, each time items are added.
 */
using Android.App;
using Android.Content;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using AndroidX.RecyclerView.Widget;

namespace Taltedex.Android.Core.Messages;

internal class MessageViewsAdapter : ActionModeEntityViewsAdapter<Message>
{
    internal MessageViewsAdapter(Activity activity) : base(activity)
    {
    }

    protected override EntityViewHolder<Message> OnCreateViewHolder(Context context)
    {
        // Uses the adapter's Activity rather than the context parameter. Each row fills the list
        // width, wraps its height and gets 4 dp of padding.
        var view = new MessageView(Activity);
        var layoutParams = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.MatchParent,
            RecyclerView.LayoutParams.WrapContent);
        view.LayoutParameters = layoutParams;

        var padding = (int) Miscellaneous.DpToPx(Activity, 4);
        view.SetPadding(padding, padding, padding, padding);

        var holder = new EntityViewHolder<Message>(view);
        return holder;
    }

    internal override void AddRange(params AdapterItem<Message>[] items)
    {
        base.AddRange(items);
        // Called after the base add, so the new items are part of the ordering too.
        this.OrderByDesc(i => i.Entity.ReceivedOn);
    }
}
