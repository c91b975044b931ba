/*
 * Screen for creating or editing a group: a name field plus an embedded contacts fragment, checked
 * live, with a Save menu item shown only while every check passes. When the intent carries a group
 * id, the stored group is loaded. If loading throws ReadContactsUnauthorizedException, the
 * read-contacts permission is requested, and the screen closes if it is refused. Edits set a dirty
 * flag that makes Back ask whether to save or discard. Saving writes the group to the repository
 * and returns its id as the Ok result.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Ads;
using Taltedex.Android.Core.Alerts;
using Permission = Android.Content.PM.Permission;
using Taltedex.Android.Core.Permissions;
using Taltedex.Android.Core.Contacts;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Notifications;

namespace Taltedex.Android.Core.Groups
{
	[Activity(Label = "@string/EditGroupActivityLabel")]
	class EditGroupActivity : AdActivity, ITextWatcher, IPermissionRequestsAssistable
	{
		/// <summary>
		/// Key for the intent extra, the result extra and the saved id; CheckableGroupsFragment
		/// uses the same literal.
		/// </summary>
		internal const string GroupIdExtra = "groupId";

		/// <summary>
		/// The tags let the confirm dialogs be found again after recreation, so their click
		/// handlers can be attached again.
		/// </summary>
		private const string IsDirtyConfirmSaveAlertTag = "isDirtySaveAlert";
		private const string IsDirtyConfirmExitAlertTag = "isDirtyExitAlert";

		private const int PermissionRequestCode = 1;

		private PermissionRequestsHelper permissionsHelper;

		private TextView errorView;
		private EditText nameView;
		private EditContactsFragment editContactsFragment;

		/// <summary>
		/// Null while creating a new group; Save copies it into the stored group's Id.
		/// </summary>
		private long? groupId;
		/// <summary>
		/// Set by any name edit, contact count change or contact change; it only decides what Back
		/// does.
		/// </summary>
		private bool isDirty;
		
		AndroidX.Fragment.App.FragmentManager IPermissionRequestsAssistable.FragmentManager => SupportFragmentManager;

		protected override void OnCreate(Bundle? savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.EditGroupActivity);

			permissionsHelper = new PermissionRequestsHelper(this, this);

			errorView = FindViewById<TextView>(Resource.Id.EditGroupError)!;
			nameView = FindViewById<EditText>(Resource.Id.EditGroupName)!;
			editContactsFragment = Core.Miscellaneous.FindFragmentById<EditContactsFragment>(SupportFragmentManager, Resource.Id.EditGroupContactsFragment)!;
		}

		protected override void OnPostCreate(Bundle? savedInstanceState)
		{
			base.OnPostCreate(savedInstanceState);

			nameView.AddTextChangedListener(this);

			// InitializeInstanceState below can fill the name and add contacts, which fire these
			// handlers and set isDirty; that is why it resets the flag at the end.
			editContactsFragment.OnItemCountChange += OnContactsCountChange;
			editContactsFragment.OnEntityChange += OnContactChange;
			editContactsFragment.OnActionModeActiveChange += OnActionModeActiveChange;

			if (savedInstanceState is null)
			{
				InitializeInstanceState();
			}
			else
			{
				RestoreInstanceState(savedInstanceState);
			}

			// A restored fragment may already be in action mode, so the activity-level action mode
			// is started again for it.
			if (editContactsFragment.IsActionModeActive)
			{
				editContactsFragment.StartActivityActionMode();
			}

			// Runs once here so the error view and the Save item match the loaded or restored
			// state.
			RefreshValidation();
		}

		private void RestoreInstanceState(Bundle savedInstanceState)
		{
			var permissionBundle = savedInstanceState.GetBundle("permissionsHelper");
			permissionsHelper.RestoreInstanceState(permissionBundle!);
			
			groupId = Core.Miscellaneous.GetNullableLong(savedInstanceState, GroupIdExtra);
			// The text is restored before isDirty because setting it fires AfterTextChanged, which
			// would otherwise leave isDirty true.
			nameView.Text = savedInstanceState.GetString("nameView");
			isDirty = savedInstanceState.GetBoolean("isDirty");
			
			// The shown dialog comes back as a new fragment instance without the C# event
			// handlers, so they are attached again here.
			var isDirtyConfirmSaveAlert = Core.Miscellaneous.FindFragmentByTag<ConfirmAlertDialogFragment>(SupportFragmentManager, IsDirtyConfirmSaveAlertTag);

			if (isDirtyConfirmSaveAlert is not null)
			{
				isDirtyConfirmSaveAlert.OnPositiveClick += OnIsDirtyConfirmSaveDialogPositiveClick;
				isDirtyConfirmSaveAlert.OnNegativeClick += OnIsDirtyConfirmSaveDialogNegativeClick;
			}
			
			var isDirtyConfirmExitAlert = Core.Miscellaneous.FindFragmentByTag<ConfirmAlertDialogFragment>(SupportFragmentManager, IsDirtyConfirmExitAlertTag);

			if (isDirtyConfirmExitAlert is not null)
			{
				isDirtyConfirmExitAlert.OnPositiveClick += OnIsDirtyConfirmExitDialogPositiveClick;
				isDirtyConfirmExitAlert.OnNegativeClick += OnIsDirtyConfirmExitDialogNegativeClick;
			}
		}

		private void InitializeInstanceState()
		{
			// -1 is the default when the extra is missing, which means a new group is being
			// created.
			var groupId = Intent!.GetLongExtra(GroupIdExtra, -1);

			if (groupId != -1)
			{
				this.groupId = groupId;
			}

			try
			{
				if (this.groupId is not null)
				{
					InitializeContacts();
				}
			}
			catch (ReadContactsUnauthorizedException)
			{
				// The contacts are loaded later, in OnReadContactsPermissionResult, once the
				// permission is granted.
				permissionsHelper.RequestPermissions(PermissionRequestCode, new[] {global::Android.Manifest.Permission.ReadContacts});
			}

			// Loading the name and contacts fires the change handlers, so the flag is cleared so
			// that an unedited group is not treated as dirty.
			isDirty = false;
		}

		public string GetRequestPermissionRationale(int requestCode, string permission)
		{
			return GetString(Resource.String.GroupReadContactPermissionRationale)!;
		}

		public void RequestPermissions(int requestCode, string[] permissions)
		{
			RequestPermissions(permissions, requestCode);
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
			// An empty result means the request was interrupted, which counts as refusal.
			if (grantResults.Length == 0)
			{
				OnReadContactsPermissionResult(false);
				return;
			}
			// Only the read-contacts entry is acted on; any other permissions in the result are
			// ignored.
			var size = permissions.Length;
			for (int i = 0; i < size; i++)
			{
				var permission = permissions[i];
				var grantResult = grantResults![i];
				if (permission == global::Android.Manifest.Permission.ReadContacts)
				{
					OnReadContactsPermissionResult(grantResult == Permission.Granted);
				}
			}
		}

		private void OnReadContactsPermissionResult(bool granted)
		{
			if (granted)
			{
				InitializeContacts();
				// Same reset as in InitializeInstanceState, because loading marked the form dirty.
				isDirty = false;
				var notificationsManager = new NotificationsManager(this);
				notificationsManager.DismissReadContactsPermissionNeededNotification();
			}
			else
			{
				// The group cannot be loaded, so the screen closes without an Ok result, which the
				// calling fragment treats as cancel.
				Finish();
			}
		}

		private void InitializeContacts()
		{
			// groupId is set here, because the permission is requested only inside the branch that
			// had an id.
			var group = Storage.Repository.GetInstance().GetGroup(groupId!.Value);
			nameView.Text = group.Name;
			var groupContacts = group.Contacts!;
			var count = groupContacts.Length;
			var contacts = new Contact[count];
			// Copies each stored contact's id and resource into a UI Contact, keeping the stored
			// order.
			for (int i = 0; i < count; i++)
			{
				var groupContact = groupContacts[i];
				var contact = new Contact();
				contact.Id = groupContact.ContactId;
				contact.Resource = groupContact.Resource!;
				contacts[i] = contact;
			}
			editContactsFragment.AddRange(contacts);
		}

		private void OnActionModeActiveChange(bool oldValue, bool newValue)
		{
			if (newValue)
			{
				editContactsFragment.StartActivityActionMode();
			}
		}

		public void AfterTextChanged(IEditable? s)
		{
			isDirty = true;
			RefreshValidation();
		}

		public void BeforeTextChanged(Java.Lang.ICharSequence? s, int start, int count, int after)
		{}


		public void OnTextChanged(Java.Lang.ICharSequence? s, int start, int before, int count)
		{}

		private void OnContactsCountChange(int oldCount, int newCount)
		{
			isDirty = true;
			RefreshValidation();
		}

		private void RefreshValidation()
		{
			// The checks run in order and the first failure wins: empty name, then a name used by
			// another group, then no contacts. For example, a blank name with zero contacts shows
			// only the empty-name message.
			int? validationMessage = null;
			
			if (string.IsNullOrWhiteSpace(nameView.Text))
			{
				validationMessage = Resource.String.GroupNameEmptyValidationMessage;
			}
			
			if (validationMessage is null && IsNameConflicting())
			{
				validationMessage = Resource.String.GroupNameConflictValidationMessage;
			}

			if (validationMessage is null && editContactsFragment.ItemCount == 0)
			{
				validationMessage = Resource.String.GroupContactsValidationMessage;
			}

			if (validationMessage is not null)
			{
				errorView.SetText(validationMessage.Value);
				errorView.Visibility = ViewStates.Visible;
			}
			else
			{
				errorView.Visibility = ViewStates.Gone;
			}

			// Makes OnPrepareOptionsMenu run again, which shows Save only while the error view is
			// hidden.
			InvalidateOptionsMenu();
		}

		private bool IsNameConflicting()
		{
			var name = nameView.Text;
			var group = Storage.Repository.GetInstance().FindGroup(name);
			if (group is not null)
			{
				// Finding the group that is being edited under its own name is not a conflict.
				if (group.Id != groupId)
				{
					return true;
				}
			}
			return false;
		}

		private void OnContactChange(int index)
		{
			// Contact edits mark the form dirty but need no revalidation, because they change
			// neither the name nor the count.
			isDirty = true;
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			var permissionsBundle = permissionsHelper.OnSaveInstanceState();
			outState.PutBundle("permissionsHelper", permissionsBundle);
			
			Core.Miscellaneous.PutNullableLong(outState, GroupIdExtra, groupId);
			outState.PutString("nameView", nameView.Text);
			outState.PutBoolean("isDirty", isDirty);
		}

		public override bool OnCreateOptionsMenu(IMenu? menu)
		{
			MenuInflater.Inflate(Resource.Menu.GroupActivity, menu);
			return true;
		}

		public override bool OnPrepareOptionsMenu(IMenu? menu)
		{
			// The error view's visibility is the only source for whether the form may be saved.
			menu!.FindItem(Resource.Id.Save)!.SetVisible(errorView.Visibility == ViewStates.Gone);
			return base.OnPrepareOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.Add)
			{
				OnAddContact();
				return true;
			}
			else if (item.ItemId == Resource.Id.Save)
			{
				OnSave();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		private void OnAddContact()
		{
			editContactsFragment.LaunchEditContactDialog();
		}

		private void OnSave()
		{
			var group = Save();
			// The `!` on Id means that SaveGroup must fill in the Id of a new group.
			Finish(group.Id!.Value);
		}

		public override void OnBackPressed()
		{
			if (isDirty)
			{
				// A valid form offers to save; an invalid form cannot be saved, so it only offers
				// to discard.
				if (errorView.Visibility == ViewStates.Gone)
				{
					ShowIsDirtyConfirmSaveDialog();
				}
				else
				{
					ShowIsDirtyConfirmExitDialog();
				}
			}
			else
			{
				base.OnBackPressed();
			}
		}

		private void ShowIsDirtyConfirmSaveDialog()
		{
			var title = GetString(Resource.String.EditGroupActivitySaveConfirmTitle);
			var message = GetString(Resource.String.EditGroupActivitySaveConfirmMessage);
			var positiveButtonText = GetString(Resource.String.EditGroupActivitySaveConfirmPositive);
			var negativeButtonText = GetString(Resource.String.EditGroupActivitySaveConfirmNegative);
			var alert = new ConfirmAlertDialogFragment(title!, message!, positiveButtonText!, negativeButtonText!);
			alert.OnPositiveClick += OnIsDirtyConfirmSaveDialogPositiveClick;
			alert.OnNegativeClick += OnIsDirtyConfirmSaveDialogNegativeClick;
			alert.Show(SupportFragmentManager, IsDirtyConfirmSaveAlertTag);
		}

		private void OnIsDirtyConfirmSaveDialogPositiveClick()
		{
			var group = Save();
			Finish(group.Id!.Value);
		}

		private void OnIsDirtyConfirmSaveDialogNegativeClick()
		{
			// Discarding closes without an Ok result.
			Finish();
		}

		private void ShowIsDirtyConfirmExitDialog()
		{
			var title = GetString(Resource.String.EditGroupActivityExitConfirmTitle);
			var message = GetString(Resource.String.EditGroupActivityExitConfirmMessage);
			var positiveButtonText = GetString(Resource.String.EditGroupActivityExitConfirmPositive);
			var negativeButtonText = GetString(Resource.String.EditGroupActivityExitConfirmNegative);
			var alert = new ConfirmAlertDialogFragment(title!, message!, positiveButtonText!, negativeButtonText!);
			alert.OnPositiveClick += OnIsDirtyConfirmExitDialogPositiveClick;
			alert.OnNegativeClick += OnIsDirtyConfirmExitDialogNegativeClick;
			alert.Show(SupportFragmentManager, IsDirtyConfirmExitAlertTag);
		}

		private void OnIsDirtyConfirmExitDialogPositiveClick()
		{
			Finish();
		}

		/// <summary>
		/// Choosing to stay needs no action.
		/// </summary>
		private void OnIsDirtyConfirmExitDialogNegativeClick()
		{}

		private Storage.Group Save()
		{
			var name = nameView.Text!;
			var count = editContactsFragment.ItemCount;
			// Builds storage contacts from the fragment's items in list order.
			var contacts = new Storage.Contact[count];
			for (int i = 0; i < count; i++)
			{
				var contact = editContactsFragment[i]!;
				var dbContact = new Storage.Contact();
				dbContact.ContactId = contact.Id;
				dbContact.Resource = contact.Resource;
				contacts[i] = dbContact;
			}

			var group = new Storage.Group();
			group.Id = groupId;
			group.Name = name;
			group.Contacts = contacts;

			Storage.Repository.GetInstance().SaveGroup(group);

			return group;
		}

		private void Finish(long groupId)
		{
			var data = new Intent();
			data.PutExtra(GroupIdExtra, groupId);
			// Ok plus the id extra is what CheckableGroupsFragment.OnEditGroupComplete reads.
			SetResult(Result.Ok, data);
			Finish();
		}
	}
}
