/*
 * Supplies the substring list's contextual menu resource and the item id the base class treats as
 * delete.
 */
using Taltedex.Android.Core.ActionMode;

namespace Taltedex.Android.Core.Substrings;

internal class EditSubstringsContextualActionModeCallback : ContextualActionModeCallback
{
    protected override int MenuResourceId => Resource.Menu.SubstringsFragmentContextual;
    protected override int DeleteActionItemId => Resource.Id.Delete;
}
