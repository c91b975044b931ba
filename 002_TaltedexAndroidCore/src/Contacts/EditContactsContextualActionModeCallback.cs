/*
 * Supplies the contacts contextual menu and the id of its delete item to the shared action mode
 * callback.
 */
using Android.OS;
using Android.Views;
using Taltedex.Android.Core.ActionMode;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Contacts
{
    internal class EditContactsContextualActionModeCallback : ContextualActionModeCallback
    {
        protected override int MenuResourceId { get => Resource.Menu.ContactsFragmentContextual; }
        protected override int DeleteActionItemId { get => Resource.Id.Delete; }
    }
}
