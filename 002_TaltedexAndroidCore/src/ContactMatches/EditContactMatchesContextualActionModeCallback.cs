/*
 * Supplies the contact-match contextual menu and the menu item id the base callback handles as
 * delete for selected matches.
 */
using Taltedex.Android.Core.ActionMode;

namespace Taltedex.Android.Core.ContactMatches;

/// <summary>
/// Class provding editing contextual action functionality.
/// </summary>
class EditContactMatchesContextualActionModeCallback : ContextualActionModeCallback
{
    protected override int MenuResourceId
    {
        get => Resource.Menu.ContactMatchesFragmentContextual;
    }

    protected override int DeleteActionItemId
    {
        get => Resource.Id.Delete;
    }
}
