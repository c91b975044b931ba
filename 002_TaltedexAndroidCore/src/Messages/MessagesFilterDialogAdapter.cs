/*
 * Adapter for the filter dialog's list that builds one item view per configuration choice. It can
 * also highlight a choice by configuration id rather than by position.
 */
using Android.App;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Messages;

internal class MessagesFilterDialogAdapter : EntityViewsAdapter<MessagesFilterDialogItem>
{
    internal MessagesFilterDialogAdapter(Activity activity) : base(activity)
    {
    }

    protected override EntityViewHolder<MessagesFilterDialogItem> OnCreateViewHolder(Context context)
    {
        var view = new MessagesFilterDialogItemView(Activity);
        var layoutParams = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.MatchParent,
            RecyclerView.LayoutParams.WrapContent);
        view.LayoutParameters = layoutParams;

        var padding = (int) Miscellaneous.DpToPx(Activity, 4);
        view.SetPadding(padding, padding, padding, padding);

        var holder = new EntityViewHolder<MessagesFilterDialogItem>(view);
        return holder;
    }

    /// <summary>
    /// Clears every selection first, then scans from the top and selects only the first item with
    /// an equal id. A null id matches the item whose ConfigurationId is null; an id with no match
    /// leaves nothing selected.
    /// </summary>
    internal void Select(long? configurationId)
    {
        DeselectAll();

        var itemCount = ItemCount;

        for (var i = 0; i < itemCount; i++)
        {
            var item = this[i];
            if (item.Entity.ConfigurationId == configurationId)
            {
                Select(i, true);
                break;
            }
        }
    }
}
