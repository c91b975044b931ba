/*
 * Lets the user enter or pick a phone number, email address or alphabetic short code for a
 * contact, and reports the result to whoever subscribed to its events. The dialog keeps id, name
 * and resource in fields, restores them from saved state when recreated, and writes them into the
 * views. Typing in the resource field clears the id and name, so the result becomes a bare
 * resource; picking from the device contacts fills all three. Tapping the icon or name first asks
 * phone or email, and that answer decides the request code, the picker's MIME type and the columns
 * read back in OnActivityResult. OK stays enabled only while ValidateContactResource accepts the
 * current text.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Telephony;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Storage;
using static Taltedex.Android.Core.Alerts.AlertDialogFragment;
using static Taltedex.Android.Core.Alerts.ConfirmAlertDialogFragment;
using static Taltedex.Android.Core.Miscellaneous;
using AlertDialog = Android.App.AlertDialog;
using Miscellaneous = Taltedex.Android.Core.Miscellaneous;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Contacts
{
    internal class EditContactDialog : AppCompatDialogFragment, ITextWatcher
    {
        /// <summary>
        /// Tag used to find the phone-or-email dialog again after recreation, so its handlers can
        /// be reattached.
        /// </summary>
        private const string PhoneOrEmailDialogTag = "phoneOrEmailDialog";

        /// <summary>
        /// The request codes double as the phone/email choice, because LaunchPickContact and
        /// OnContactPicked both branch on them.
        /// </summary>
        private const int PickContactPhoneRequestCode = 1;
        private const int PickContactEmailRequestCode = 2;

        private ImageButton? contactsBrowseView;
        private ContactNameView? contactNameView;
        private EditText? contactResourceView;
        private long? id;
        private string? name;
        private string? resource;

        /// <summary>
        /// Only valid once OnCreateDialog has created the dialog, since it casts Dialog to
        /// AlertDialog.
        /// </summary>
        private Button? PositiveButton { get => ((AlertDialog)Dialog!).GetButton((int)DialogButtonType.Positive); }

        internal event ContactEditComplete? OnContactEditComplete;
        internal event ContactEditCancel? OnContactEditCancel;

        internal delegate void ContactEditComplete(long? id, string? name, string? resource);
        internal delegate void ContactEditCancel();

        /// <summary>
        /// The framework uses the parameterless constructor when it recreates the fragment; the
        /// fields then come from the saved bundle instead.
        /// </summary>
        public EditContactDialog() { }

        internal EditContactDialog(long? id, string? name, string? phoneNumber)
        {
            this.id = id;
            this.name = name;
            resource = phoneNumber;
        }

        public override Dialog OnCreateDialog(Bundle? savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity!);

            View editContactDialogView = Activity!.LayoutInflater.Inflate(Resource.Layout.EditContactDialog, null)!;
            contactsBrowseView = editContactDialogView.FindViewById<ImageButton>(Resource.Id.EditContactDialogBrowse);
            contactNameView = editContactDialogView.FindViewById<ContactNameView>(Resource.Id.EditContactDialogName);
            contactResourceView = editContactDialogView.FindViewById<EditText>(Resource.Id.EditContactDialogResource);

            // Restoring before PopulateViews makes the views show the saved values rather than the
            // empty ones a recreated instance starts with.
            if (savedInstanceState != null)
                RestoreInstanceState(savedInstanceState);

            PopulateViews();

            // The watcher is registered through AddOnGlobalLayout rather than at once, after
            // PopulateViews has written the initial text. A watcher already active for that write
            // would run OnTextChanged and clear id and name.
            contactResourceView!.AddOnGlobalLayout(() => contactResourceView.AddTextChangedListener(this));
            contactsBrowseView!.Click += OnContactIconClick;
            contactNameView!.Click += OnContactNameClick;
            builder.SetView(editContactDialogView);
            builder.SetPositiveButton(Resource.String.Ok, OnOkClick);
            builder.SetNegativeButton(Resource.String.Cancel, OnCancelClick);

            AlertDialog dialog = builder.Create();
            // The buttons are available only once the dialog is shown, so the initial enabled
            // state of OK is set here from the current resource.
            dialog.ShowEvent += (s, e) => PositiveButton!.Enabled = ValidateContactResource(resource);
            return dialog;
        }

        private void RestoreInstanceState(Bundle bundle)
        {
            id = bundle.GetNullableLong("id");
            name = bundle.GetString("name");
            resource = bundle.GetString("resource");

            // A recreated child dialog is a new object with no subscribers. The phone and email
            // handlers must be attached again, or a choice made after recreation would do nothing.
            if (ChildFragmentManager.FindFragmentByTag<ConfirmAlertDialogFragment>(PhoneOrEmailDialogTag) is ConfirmAlertDialogFragment phoneOrEmailDialog)
            {
                phoneOrEmailDialog.OnPositiveClick += OnPickContactPhone;
                phoneOrEmailDialog.OnNegativeClick += OnPickContactEmail;
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutNullableLong("id", id);
            outState.PutString("name", name);
            outState.PutString("resource", resource);
        }

        private void PopulateViews()
        {
            contactNameView!.ContactName = name;
            contactResourceView!.Text = resource;
        }

        private void OnCancelClick(object? sender, DialogClickEventArgs e) =>
            OnContactEditCancel?.Invoke();

        private void OnOkClick(object? sender, DialogClickEventArgs e)
        {
            // Listeners receive the resource without leading or trailing whitespace; id and name
            // are passed as they stand.
            string? trimmedResource = resource!.Trim();
            OnContactEditComplete?.Invoke(id, name, trimmedResource);
        }

        public void AfterTextChanged(IEditable? s)
        {
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence? s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Any edit, even one that restores the same text, turns the entry into a manual one. Id
        /// and name are dropped, the shown contact name is cleared, and OK is checked again against
        /// the new text.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence? s, int start, int before, int count)
        {
            id = null;
            name = null;
            resource = contactResourceView!.Text;
            contactNameView!.ContactName = null;
            PositiveButton!.Enabled = ValidateContactResource(resource);
        }

        private void OnContactNameClick(object? sender, EventArgs e) =>
            ShowPhoneOrEmailDialog();

        private void OnContactIconClick(object? sender, EventArgs e) =>
            ShowPhoneOrEmailDialog();

        /// <summary>
        /// Both the name and the icon lead here; the positive button means phone and the negative
        /// one means email.
        /// </summary>
        private void ShowPhoneOrEmailDialog()
        {
            string title = GetString(Resource.String.PickContactPhoneOrEmailDialogTitle)!;
            string message = GetString(Resource.String.PickContactPhoneOrEmailDialogMessage)!;
            string phoneButtonText = GetString(Resource.String.PickContactPhoneOrEmailDialogPositive)!;
            string emailButtonText = GetString(Resource.String.PickContactPhoneOrEmailDialogNegative)!;
            var phoneOrEmailDialog = new ConfirmAlertDialogFragment(title, message, phoneButtonText, emailButtonText);
            phoneOrEmailDialog.OnPositiveClick += OnPickContactPhone;
            phoneOrEmailDialog.OnNegativeClick += OnPickContactEmail;
            phoneOrEmailDialog.Show(ChildFragmentManager, PhoneOrEmailDialogTag);
        }

        private void OnPickContactPhone() =>
            LaunchPickContact(PickContactPhoneRequestCode);

        private void OnPickContactEmail() =>
            LaunchPickContact(PickContactEmailRequestCode);

        private void LaunchPickContact(int requestCode)
        {
            Intent pickContactIntent = new Intent(Intent.ActionPick, global::Android.Provider.ContactsContract.Contacts.ContentUri);

            // The MIME type restricts the picker to phone or email entries; an unknown request
            // code throws.
            string? type;
            if (requestCode == PickContactPhoneRequestCode)
                type = "vnd.android.cursor.dir/phone_v2";
            else if (requestCode == PickContactEmailRequestCode)
                type = "vnd.android.cursor.dir/email_v2";
            else
                throw new ArgumentException("Invalid request code");

            pickContactIntent.SetType(type);
            StartActivityForResult(pickContactIntent, requestCode);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent? data)
        {
            // Results for any other request code are left to the base class alone.
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == PickContactPhoneRequestCode || requestCode == PickContactEmailRequestCode)
                OnContactPicked(requestCode, resultCode, data);
        }

        private void OnContactPicked(int requestCode, int resultCode, Intent? data)
        {
            // A cancelled or failed pick leaves the current values untouched.
            if (resultCode == (int)Result.Ok)
            {
                global::Android.Net.Uri? uri = data!.Data;
                ContentResolver? resolver = Context!.ContentResolver;

                string idColumn, nameColumn, resourceColumn;
                // The column names depend on the kind picked: phone rows give the number, and
                // email rows give the address in their first data column.
                if (requestCode == PickContactPhoneRequestCode)
                {
                    idColumn = global::Android.Provider.ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId;
                    nameColumn = global::Android.Provider.ContactsContract.CommonDataKinds.Phone.InterfaceConsts.DisplayName;
                    resourceColumn = global::Android.Provider.ContactsContract.CommonDataKinds.Phone.Number;
                }
                else if (requestCode == PickContactEmailRequestCode)
                {
                    idColumn = global::Android.Provider.ContactsContract.CommonDataKinds.Email.InterfaceConsts.ContactId;
                    nameColumn = global::Android.Provider.ContactsContract.CommonDataKinds.Email.InterfaceConsts.DisplayName;
                    resourceColumn = global::Android.Provider.ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data1;
                }
                else
                    throw new ArgumentException("Invalid request code");

                string[]? projection = new[] { idColumn, nameColumn, resourceColumn };
                using (global::Android.Database.ICursor? cursor = resolver!.Query(uri!, projection, null, null, null))
                {
                    // Only the first row is read; if the query returns no rows, nothing changes.
                    if (cursor!.MoveToNext())
                    {
                        long cursorId = cursor.GetLong(idColumn);
                        string? cursorName = cursor.GetString(nameColumn);
                        string? cursorResource = cursor.GetString(resourceColumn);
                        // Setting the text fires OnTextChanged, which clears id and name.
                        // Assigning the fields afterwards restores them from the picked row, so
                        // this order must be kept.
                        contactResourceView!.Text = cursorResource;
                        PositiveButton!.Enabled = ValidateContactResource(cursorResource);
                        id = cursorId;
                        name = cursorName;
                        resource = cursorResource;
                        contactNameView!.ContactName = cursorName;
                    }

                    cursor.Close();
                }
            }
        }

        /// <summary>
        /// Checks run in order and the first success wins. Blank text fails; then short codes made
        /// of letters and . - _ or space (such as "Info-Line") pass, then SMS addresses (such as
        /// "+15551234567"), and finally email addresses.
        /// </summary>
        private bool ValidateContactResource(string? resource)
        {
            if (string.IsNullOrWhiteSpace(resource))
                return false;
            else if (resource.IsAlphabeticShortCode())
                return true;
            else if (PhoneNumberUtils.IsWellFormedSmsAddress(resource))
                return true;
            else if (resource.IsEmail())
                return true;
            else
                return false;
        }
    }
}
