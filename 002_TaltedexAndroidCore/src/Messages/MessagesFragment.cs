/*
 * Fragment that lists messages with action-mode selection. It passes its layout and view ids to
 * the base class and creates a MessageViewsAdapter for the rows. It also turns Message objects
 * into adapter items.
 */
using Android.Widget;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Messages;

public class MessagesFragment : ActionModeFragment<Message>
{
    protected override int ViewResourceLayout => Resource.Layout.MessagesFragment;
    protected override int RecyclerViewResourceId => Resource.Id.MessagesFragmentRecyclerView;
    protected override int NoItemsViewResourceId => Resource.Id.MessagesFragmentNoMessagesLabel;

    internal override ActionModeEntityViewsAdapter<Message> OnCreateActionModeAdapter()
    {
        return new MessageViewsAdapter(Activity);
    }

    /// <summary>
    /// Copies six fields of each message into a new item's entity; any other Message field is left
    /// at the item's default. The call at the end passes the built array to the AdapterItem
    /// overload.
    /// </summary>
    internal override void AddRange(params Message[] entities)
    {
        var numberOfEntities = entities.Length;
        var items = new AdapterItem<Message>[numberOfEntities];

        for (var i = 0; i < numberOfEntities; i++)
        {
            var entity = entities[i];

            var item = new AdapterItem<Message>();
            item.Entity.Id = entity.Id;
            item.Entity.ReceivedFrom = entity.ReceivedFrom;
            item.Entity.ReceivedOn = entity.ReceivedOn;
            item.Entity.Content = entity.Content;
            item.Entity.AttachmentsCount = entity.AttachmentsCount;
            item.Entity.Status = entity.Status;

            items[i] = item;
        }

        AddRange(items);
    }

    internal override ContextualActionModeCallback OnCreateContextualActionModeCallback()
    {
        return new MessagesContextualActionModeCallback();
    }

    /// <summary>
    /// SelectAll is handled here and returns false; every other item id returns true without any
    /// action in this method.
    /// </summary>
    protected override bool OnActionModeItemClick(int itemId, params Message[] selectedEntities)
    {
        if (itemId == Resource.Id.SelectAll)
        {
            SelectAll();
            return false;
        }

        return true;
    }
}
