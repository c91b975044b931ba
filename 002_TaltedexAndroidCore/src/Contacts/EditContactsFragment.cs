/*
 * Shows the editable list of contacts and routes both adding and editing through
 * EditContactDialog. Tapping the add view opens an empty dialog. Targeting an existing entry
 * records its index in editContactIndex and opens the dialog filled with that contact. When the
 * dialog completes, a recorded index means the entry at that index is overwritten, while no index
 * means a new entry is appended. The index survives recreation through the saved bundle, and the
 * dialog's handlers are reattached in OnCreate.
 */
using Android.Content;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using Java.Interop;
using static Taltedex.Android.Core.Contacts.EditContactDialog;
using static Taltedex.Android.Core.Miscellaneous;
using Miscellaneous = Taltedex.Android.Core.Miscellaneous;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Contacts
{
    public class EditContactsFragment : ActionModeFragment<Contact>
    {
        private const string EditContactTag = "editContact";

        /// <summary>
        /// The row currently being edited; null means the open dialog, if any, is adding a new
        /// contact.
        /// </summary>
        private int? editContactIndex;

        protected override int ViewResourceLayout { get => Resource.Layout.EditContactsFragment; }
        protected override int RecyclerViewResourceId { get => Resource.Id.EditContactsFragmentRecyclerView; }
        protected override int NoItemsViewResourceId { get => Resource.Id.EditContactsFragmentNoContactsView; }
        protected override int? CreateItemViewResourceId { get => Resource.Id.EditContactsFragmentAdd; }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState != null)
            {
                // A recreated dialog keeps its fields but not its event subscribers. Without this
                // step, an edit completed after recreation would not reach this fragment.
                RestoreEditDialogState(savedInstanceState);
                editContactIndex = savedInstanceState.GetNullableInt("editContactIndex");
            }
        }

        internal override ActionModeEntityViewsAdapter<Contact> OnCreateActionModeAdapter() =>
            new ContactViewsAdapter(Activity!);

        private void RestoreEditDialogState(Bundle bundle)
        {
            if (ChildFragmentManager.FindFragmentByTag<EditContactDialog>(EditContactTag) is EditContactDialog editContactDialog)
            {
                editContactDialog.OnContactEditComplete += OnEditContactComplete;
                editContactDialog.OnContactEditCancel += OnEditContactCancel;
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutNullableInt("editContactIndex", editContactIndex);
        }

        protected override void OnCreateItemViewClick()
        {
            base.OnCreateItemViewClick();
            LaunchEditContactDialog();
        }

        /// <summary>
        /// Display names are not taken from the incoming contacts. When an id is present, the name
        /// is looked up again from the device contacts, which throws
        /// ReadContactsUnauthorizedException if access is refused. Entries without an id keep no
        /// name.
        /// </summary>
        internal override void AddRange(params Contact[] contacts)
        {
            int length = contacts.Length;
            AdapterItem<Contact>[] items = new AdapterItem<Contact>[length];
            for (int i = 0; i < length; i++)
            {
                Contact contact = contacts[i];
                AdapterItem<Contact> item = new AdapterItem<Contact>();

                long? id = contact.Id;
                item.Entity.Id = id;
                if (id.HasValue)
                    item.Entity.Name = Activity!.ContentResolver!.GetContactName(id.Value);
                item.Entity.Resource = contact.Resource;

                items[i] = item;
            }

            AddRange(items);
        }

        protected override void OnEntityTargeted(Contact entity, int index)
        {
            base.OnEntityTargeted(entity, index);
            // Setting the index before opening the dialog ties the completed edit to this row.
            editContactIndex = index;
            LaunchEditContactDialog(entity);
        }

        internal void LaunchEditContactDialog()
        {
            // Clearing the index makes the completion handler append a row rather than overwrite
            // one.
            editContactIndex = null;
            EditContactDialog editContactDialog = new EditContactDialog();
            editContactDialog.OnContactEditComplete += OnEditContactComplete;
            editContactDialog.OnContactEditCancel += OnEditContactCancel;
            editContactDialog.Show(ChildFragmentManager, EditContactTag);
        }

        /// <summary>
        /// This overload does not touch editContactIndex, so callers must set it first, as
        /// OnEntityTargeted does.
        /// </summary>
        private void LaunchEditContactDialog(Contact contact)
        {
            EditContactDialog editContactDialog = new EditContactDialog(contact.Id, contact.Name, contact.Resource);
            editContactDialog.OnContactEditComplete += OnEditContactComplete;
            editContactDialog.OnContactEditCancel += OnEditContactCancel;
            editContactDialog.Show(ChildFragmentManager, EditContactTag);
        }

        private void OnEditContactCancel() =>
            editContactIndex = null;

        private void OnEditContactComplete(long? id, string? name, string? phoneNumber)
        {
            if (editContactIndex != null)
            {
                // The edited entity is updated in place and the adapter is told about that one
                // row. The index is then cleared so a later completion does not reuse it.
                int index = editContactIndex.Value;
                Contact entity = this[index];
                entity.Id = id;
                entity.Name = name;
                entity.Resource = phoneNumber;
                NotifyItemChanged(index);
                editContactIndex = null;
            }
            else
            {
                // A new adapter item is created and its entity filled, because adding goes through
                // the items overload of AddRange.
                AdapterItem<Contact> item = new AdapterItem<Contact>();
                item.Entity.Id = id;
                item.Entity.Name = name;
                item.Entity.Resource = phoneNumber;
                AddRange(item);
            }
        }

        internal override ContextualActionModeCallback OnCreateContextualActionModeCallback() =>
            new EditContactsContextualActionModeCallback();
    }
}
