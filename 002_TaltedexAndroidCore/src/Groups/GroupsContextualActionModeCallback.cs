/*
 * Gives the shared contextual action mode the group list's menu resource and its delete item id.
 */
using Taltedex.Android.Core.ActionMode;

namespace Taltedex.Android.Core.Groups
{
    internal class GroupsContextualActionModeCallback : ContextualActionModeCallback
    {
        protected override int MenuResourceId => Resource.Menu.GroupsFragmentContextual;

        protected override int DeleteActionItemId => Resource.Id.Delete;
    }
}
