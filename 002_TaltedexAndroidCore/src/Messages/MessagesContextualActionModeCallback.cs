/*
 * Supplies the contextual menu for the messages list and names the item in it that acts as delete;
 * the base callback reads both through these overrides.
 */
using Taltedex.Android.Core.ActionMode;
using static Taltedex.Android.Core.Resource.Id;
using static Taltedex.Android.Core.Resource.Menu;

namespace Taltedex.Android.Core.Messages
{
    internal class MessagesContextualActionModeCallback : ContextualActionModeCallback
    {
        protected override int MenuResourceId { get { return Resource.Menu.MessagesFragmentContextual; } }

        protected override int DeleteActionItemId { get { return Delete; } }
    }
}
