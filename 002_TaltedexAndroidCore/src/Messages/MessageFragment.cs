/*
 * Shows one stored message in detail, including its configuration, the incoming subscription, the
 * sender, the time, the content, the attachments and the delivery status of each recipient.
 * Setting MessageId or ConfigurationId runs RefreshViews, which looks the message up in the
 * singleton Repository, may first ask for runtime permissions, and then fills the views and the
 * previous/next buttons. Recipient rows are kept live by observing WorkManager work-info LiveData
 * for each recipient, and each change is mapped onto the row's status. Repository save and delete
 * events are moved onto the UI thread to refresh or clear the view. Pressing a failed recipient
 * re-enqueues its send worker.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.Work;
using Google.Android.Material.ProgressIndicator;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Messaging;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Permissions;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using static Taltedex.Android.Core.Contacts.Miscellaneous;
using Object = Java.Lang.Object;
using Contact = Taltedex.Android.Core.Storage.Contact;
using SubscriptionInfo = Android.Telephony.SubscriptionInfo;
using SubscriptionManager = Android.Telephony.SubscriptionManager;

namespace Taltedex.Android.Core.Messages
{
	/// <summary>
	/// Hosts the permission helper through IPermissionRequestsAssistable, so the helper's dialogs
	/// live in this fragment's ChildFragmentManager.
	/// </summary>
	public class MessageFragment : Fragment, IPermissionRequestsAssistable
	{
		private const int PermissionsRequestCode = 1;
		private const string ConfirmDeleteTag = "confirmDelete";

		/// <summary>
		/// Saved and restored together with isRequestingPermissions, so a permission request that
		/// is in progress survives recreation.
		/// </summary>
		private PermissionRequestsHelper permissionsHelper;
		private View emptyView;
		private View populatedView;
		private ContactIconView senderIconView;
		private ContactNameView senderNameView;
		private TextView senderResourceView;
		private TextView receivedAtView;
		private TextView configurationNameView;
		private TextView incomingSubscriptionView;
		private TextView contentView;
		private RecyclerView attachmentsView;
		private RecyclerView recipientsView;
		private ImageButton previousButton;
		private ImageButton nextButton;
		private AttachmentsAdapter attachmentsAdapter;
		private MessageRecipientsAdapter recipientsAdapter;
		/// <summary>
		/// One entry per recipient row that has a work-info LiveData. RefreshViews detaches all
		/// observers and empties it whenever the shown message changes.
		/// </summary>
		private List<MessageRecipientStatusLiveData> messageRecipientStatusLiveData;
		private Repository repository;
		/// <summary>
		/// True from the moment CheckPermissions starts a request until OnPermissionsResult runs.
		/// While it is set, RefreshViews does not populate the views or request again.
		/// </summary>
		private bool isRequestingPermissions;

		AndroidX.Fragment.App.FragmentManager IPermissionRequestsAssistable.FragmentManager => ChildFragmentManager;

		internal delegate void MessageIdTargetChange(long? messageId);

		internal event MessageIdTargetChange OnMessageIdTargetChange;

		private long? messageId;
		internal long? MessageId
		{
			get => messageId;
			// RefreshViews can reenter this setter with null when the id is not found among the
			// current messages. Listeners are told the new id after the views and the menu are
			// updated.
			set
			{
				messageId = value;
				RefreshViews();
				// Makes OnPrepareOptionsMenu run again, so the Delete item tracks whether a
				// message is shown.
				Activity.InvalidateOptionsMenu();

				OnMessageIdTargetChange?.Invoke(value);
			}
		}

		/// <summary>
		/// Null means navigation and lookup cover the messages of every configuration. Otherwise
		/// they cover only that configuration's messages, as GetMessages chooses.
		/// </summary>
		private long? configurationId;
		internal long? ConfigurationId
		{
			get => configurationId;
			set
			{
				configurationId = value;
				RefreshViews();
			}
		}

		// Methods

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Needed for OnCreateOptionsMenu and OnPrepareOptionsMenu to be called for this
			// fragment.
			HasOptionsMenu = true;

			permissionsHelper = new PermissionRequestsHelper(Context, this);

			// The adapters are built here rather than in OnCreateView, so one instance keeps them,
			// and their saved state, across view recreation.
			attachmentsAdapter = new AttachmentsAdapter(Activity);
			recipientsAdapter = new MessageRecipientsAdapter(Activity);
			messageRecipientStatusLiveData = new List<MessageRecipientStatusLiveData>();

			repository = Repository.GetInstance();

			attachmentsAdapter.OnEntityTargeted += OnAttachmentTargeted;
			recipientsAdapter.OnEntityTargeted += OnRecipientTargeted;
			// The repository is a shared instance, so these subscriptions must be removed in
			// OnDestroy.
			repository.OnMessageSaved += OnRepositoryMessageSaved;
			repository.OnMessagesDeleted += OnRepositoryMessageDeleted;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflated with attachToRoot false because the fragment manager adds the returned view
			// to the container itself.
			View c = inflater.Inflate(Resource.Layout.MessageFragment, container, false);

			emptyView = c.FindViewById(Resource.Id.MessageFragmentNoInfoContainer);
			populatedView = c.FindViewById(Resource.Id.MessageFragmentInfoContainer);
			senderIconView = c.FindViewById<ContactIconView>(Resource.Id.MessageFragmentSenderIcon);
			senderNameView = c.FindViewById<ContactNameView>(Resource.Id.MessageFragmentSenderName);
			senderResourceView = c.FindViewById<TextView>(Resource.Id.MessageFragmentSenderResource);
			receivedAtView = c.FindViewById<TextView>(Resource.Id.MessageFragmentReceivedAt);
			configurationNameView = c.FindViewById<TextView>(Resource.Id.MessageFragmentConfigurationName);
			incomingSubscriptionView = c.FindViewById<TextView>(Resource.Id.MessageFragmentIncomingSubscription);
			contentView = c.FindViewById<TextView>(Resource.Id.MessageFragmentContent);
			attachmentsView = c.FindViewById<RecyclerView>(Resource.Id.MessageFragmentAttachments);
			recipientsView = c.FindViewById<RecyclerView>(Resource.Id.MessageFragmentRecipients);
			previousButton = c.FindViewById<ImageButton>(Resource.Id.MessageFragmentPrevious);
			nextButton = c.FindViewById<ImageButton>(Resource.Id.MessageFragmentNext);

			return c;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			attachmentsView.SetAdapter(attachmentsAdapter);
			attachmentsView.HasFixedSize = false;

			recipientsView.SetAdapter(recipientsAdapter);
			recipientsView.HasFixedSize = false;

			previousButton.Click += OnPreviousButtonClick;
			nextButton.Click += OnNextButtonClick;

			// Restoring happens only after every view field is found, because the property setters
			// it calls run RefreshViews, which touches those views.
			if (savedInstanceState != null)
				RestoreInstanceState(savedInstanceState);
		}

		private void RestoreInstanceState(Bundle bundle)
		{
			Bundle permissionsBundle = bundle.GetBundle("permissionsHelper");
			permissionsHelper.RestoreInstanceState(permissionsBundle);
			// Restored before the ids are set, so the RefreshViews calls triggered below do not
			// start a second permission request while one is still pending.
			isRequestingPermissions = bundle.GetBoolean("isRequestingPermissions");

			Bundle attachmentsAdapterBundle = bundle.GetBundle("attachmentsAdapter");
			attachmentsAdapter.OnRestoreInstanceState(attachmentsAdapterBundle);
			Bundle recipientsAdapterBundle = bundle.GetBundle("recipientsAdapter");
			recipientsAdapter.OnRestoreInstanceState(recipientsAdapterBundle);

			// ConfigurationId is set first because the MessageId setter looks the message up
			// through GetMessages, which filters by ConfigurationId.
			ConfigurationId = Core.Miscellaneous.GetNullableLong(bundle, "ConfigurationId");
			MessageId = Core.Miscellaneous.GetNullableLong(bundle, "MessageId");

			// A confirm dialog shown before recreation is brought back by the
			// ChildFragmentManager, but its C# event subscription is not, so the handler is
			// attached again.
			ConfirmAlertDialogFragment confirmDeleteDialog = Core.Miscellaneous.FindFragmentByTag<ConfirmAlertDialogFragment>(ChildFragmentManager, ConfirmDeleteTag);
			if (confirmDeleteDialog != null)
				confirmDeleteDialog.OnPositiveClick += OnDeletePositiveClick;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			Bundle permissionsBundle = permissionsHelper.OnSaveInstanceState();
			outState.PutBundle("permissionsHelper", permissionsBundle);
			outState.PutBoolean("isRequestingPermissions", isRequestingPermissions);

			Bundle attachmentsAdapterBundle = attachmentsAdapter.OnSaveInstanceState();
			outState.PutBundle("attachmentsAdapter", attachmentsAdapterBundle);
			Bundle recipientsAdapterBundle = recipientsAdapter.OnSaveInstanceState();
			outState.PutBundle("recipientsAdapter", recipientsAdapterBundle);

			// The helper writes the nullable values to the bundle, and GetNullableLong reads them
			// back under the same keys in RestoreInstanceState.
			Core.Miscellaneous.PutNullableLong(outState, "ConfigurationId", ConfigurationId);
			Core.Miscellaneous.PutNullableLong(outState, "MessageId", MessageId);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.MessageFragment, menu);
		}

		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			// Delete is offered only while a message is shown, because OnDeletePositiveClick reads
			// MessageId.Value.
			menu.FindItem(Resource.Id.Delete).SetVisible(MessageId != null);

			base.OnPrepareOptionsMenu(menu);
		}

		/// <summary>
		/// Reports whether any recipient row currently shows Errored, scanning the adapter's items.
		/// It returns false when no message is shown.
		/// </summary>
		internal bool IsAnyRecipientErrored()
		{
			if (MessageId == null)
				return false;

			int itemCount = recipientsAdapter.ItemCount;
			for (int i = 0; i < itemCount; i++)
			{
				MessageRecipient recipient = recipientsAdapter[i].Entity;
				if (recipient.Status == MessageStatus.Errored)
					return true;
			}

			return false;
		}

		// Events

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.Delete)
			{
				OnDelete();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Asks for confirmation before deleting. The dialog is tagged with ConfirmDeleteTag so
		/// RestoreInstanceState can find it again and reattach the handler.
		/// </summary>
		private void OnDelete()
		{
			string title = GetString(Resource.String.DeleteMessageConfirmTitle);
			string message = GetString(Resource.String.DeleteMessageConfirmMessage);
			string positiveButtonText = GetString(Resource.String.DeleteMessageConfirmPositive);
			string negativeButtonText = GetString(Resource.String.DeleteMessageConfirmNegative);

			ConfirmAlertDialogFragment fragment = new ConfirmAlertDialogFragment(title, message, positiveButtonText, negativeButtonText);
			fragment.OnPositiveClick += OnDeletePositiveClick;
			fragment.Show(ChildFragmentManager, ConfirmDeleteTag);
		}

		/// <summary>
		/// Requires MessageId to be set, as the Delete item's visibility ensures.
		/// </summary>
		private void OnDeletePositiveClick()
		{
			long id = MessageId.Value;
			// The message is loaded before the delete so that it is still in hand to pass to
			// DeleteAttachmentFiles afterwards. If the repository raises OnMessagesDeleted,
			// OnRepositoryMessageDeleted then clears the view.
			Storage.Message msg = repository.GetMessage(id);

			repository.DeleteMessages(new long[] { id });
			Core.Storage.Miscellaneous.DeleteAttachmentFiles(msg, Context);
		}

		/// <summary>
		/// Returns all messages when no configuration is selected, otherwise only those of
		/// ConfigurationId, in the repository's order. Callers sort by ReceivedAt themselves.
		/// </summary>
		private Storage.Message[] GetMessages()
		{
			Storage.Message[] messages;
			if (ConfigurationId == null)
				messages = repository.GetMessages();
			else
				messages = repository.GetMessages(ConfigurationId.Value);
			return messages;
		}

		/// <summary>
		/// Messages are ordered newest first, so Next moves to the next older message. The loop
		/// counts up to and including the current message, which leaves index at the position just
		/// after it. For example, with order [A, B, C] and B shown, index ends at 2 and C is
		/// selected.
		/// </summary>
		private void OnNextButtonClick(object sender, EventArgs e)
		{
			IEnumerable<Storage.Message> messages = GetMessages().OrderByDescending((m) => m.ReceivedAt);
			int index = 0;
			foreach (Storage.Message msg in messages)
			{
				index++;
				if (msg.Id == MessageId)
					break;
			}
			// RefreshNavigationViews disables this button when the current message is the oldest,
			// which keeps index inside the sequence.
			Storage.Message nextMessage = messages.ElementAt(index);

			MessageId = nextMessage.Id;
		}

		/// <summary>
		/// The same walk as OnNextButtonClick, but over oldest-first order, so it moves to the next
		/// newer message. For example, with reversed order [C, B, A] and B shown, index is 2 and A
		/// is picked.
		/// </summary>
		private void OnPreviousButtonClick(object sender, EventArgs e)
		{
			IEnumerable<Storage.Message> messages = GetMessages().OrderByDescending((m) => m.ReceivedAt);
			messages = messages.Reverse();

			int index = 0;
			foreach (Storage.Message msg in messages)
			{
				index++;
				if (msg.Id == MessageId)
					break;
			}
			Storage.Message previousMessage = messages.ElementAt(index);

			MessageId = previousMessage.Id;
		}

		// Population

		private void RefreshViews()
		{
			// Observers of the previous message's recipients are detached before anything else, so
			// status updates for another message cannot reach the rows being rebuilt.
			foreach (MessageRecipientStatusLiveData ld in messageRecipientStatusLiveData)
				ld.LiveData.RemoveObservers(this);
			messageRecipientStatusLiveData.Clear();

			if (MessageId == null)
			{
				emptyView.Visibility = ViewStates.Visible;
				populatedView.Visibility = ViewStates.Gone;
			}
			else
			{
				emptyView.Visibility = ViewStates.Gone;
				populatedView.Visibility = ViewStates.Visible;

				Storage.Message[] messages = GetMessages();
				
				// The id is looked up within the current configuration's messages. If the message
				// is gone or belongs to another configuration, the fragment falls back to the
				// empty state through the MessageId setter.
				Storage.Message message = messages.SingleOrDefault((m) => m.Id == MessageId);
				if (message == null)
				{
					MessageId = null;
					return;
				}

				// Views are filled right away when no permission is missing. When a request is
				// started and the helper returns true, filling waits until OnPermissionsResult.
				if (!isRequestingPermissions && !CheckPermissions(message))
					PopulateViews(message);

				// Navigation buttons are refreshed even while permissions are pending, since they
				// depend only on the message list.
				RefreshNavigationViews(messages);
			}
		}

		/// <summary>
		/// Returns false when nothing needs requesting. Otherwise it marks a request as in progress
		/// and returns the helper's answer, which RefreshViews uses to decide whether to populate
		/// now.
		/// </summary>
		private bool CheckPermissions(Storage.Message message)
		{
			string[] neededPermissions = GetNeededPermissions(message);
			if (neededPermissions.Length == 0)
				return false;

			isRequestingPermissions = true;
			return permissionsHelper.RequestPermissions(PermissionsRequestCode, neededPermissions);
		}

		/// <summary>
		/// Asks only for what this message needs. For example, a message with an incoming
		/// subscription id but no linked contact ids, when READ_PHONE_STATE is not granted, yields
		/// just that one permission.
		/// </summary>
		private string[] GetNeededPermissions(Storage.Message message)
		{
			List<string> neededPermissions = new List<string>();

			bool grantedReadPhoneState = ContextCompat.CheckSelfPermission(Context, global::Android.Manifest.Permission.ReadPhoneState) == global::Android.Content.PM.Permission.Granted;
			if (!grantedReadPhoneState && message.IncomingSubscriptionId != null)
				neededPermissions.Add(global::Android.Manifest.Permission.ReadPhoneState);

			bool neededReadContactsPermission;
			// Contacts access matters only when the sender or any SMS, MMS or email recipient is
			// linked to a contact id, because only those are looked up by name.
			if (ContextCompat.CheckSelfPermission(Context, global::Android.Manifest.Permission.ReadContacts) != global::Android.Content.PM.Permission.Granted)
				neededReadContactsPermission = message.ReceivedFrom.ContactId != null || message.SmsRecipients.Any((r) => r.Contact.ContactId != null) || message.MmsRecipients.Any((r) => r.Contact.ContactId != null) || message.EmailRecipients.Any((r) => r.Contact.ContactId != null);
			else
				neededReadContactsPermission = false;
			if (neededReadContactsPermission)
				neededPermissions.Add(global::Android.Manifest.Permission.ReadContacts);

			return neededPermissions.ToArray();
		}

		/// <summary>
		/// Called by the permission helper for a rationale text. Only the two permissions that
		/// GetNeededPermissions can ask for are expected.
		/// </summary>
		public string GetRequestPermissionRationale(int requestCode, string permission)
		{
			if (permission == global::Android.Manifest.Permission.ReadPhoneState)
				return GetString(Resource.String.MessageReadPhoneStatePermissionRationale);

			if (permission == global::Android.Manifest.Permission.ReadContacts)
				return GetString(Resource.String.MessageReadContactsPermissionRationale);

			throw new InvalidOperationException("Unexpected permission");
		}

		/// <summary>
		/// Adapts the helper's (code, permissions) order to Fragment.RequestPermissions, which
		/// takes the permissions first.
		/// </summary>
		public void RequestPermissions(int requestCode, string[] permissions)
		{
			RequestPermissions(permissions, requestCode);
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
		{
			switch (requestCode)
			{
				case PermissionsRequestCode:
					// Any single denial counts as refusal, and the activity is then closed. An
					// empty result array means the request was interrupted and counts as refusal.
					if (grantResults.Length == 0)
					{
						OnPermissionsResult(false);
						return;
					}
					foreach (global::Android.Content.PM.Permission result in grantResults)
					{
						if (result != global::Android.Content.PM.Permission.Granted)
						{
							OnPermissionsResult(false);
							return;
						}
					}

					OnPermissionsResult(true);
					break;
				default:
					throw new InvalidOperationException("Unexpected request code");
			}
		}

		/// <summary>
		/// Clears the in-progress flag in both outcomes so later RefreshViews calls work normally
		/// again.
		/// </summary>
		private void OnPermissionsResult(bool granted)
		{
			isRequestingPermissions = false;

			if (granted)
			{
				if (MessageId != null)
				{
					// The message is read again from the repository because it may have changed
					// while the permission prompt was shown.
					Storage.Message message = repository.GetMessage(MessageId.Value);
					PopulateViews(message);
				}

				// The two notifications asking for these permissions are dismissed, since the
				// permissions are now granted.
				NotificationsManager manager = new NotificationsManager(Activity);
				manager.DismissReadPhoneStatePermissionNeededNotification();
				manager.DismissReadContactsPermissionNeededNotification();
			}
			else
				Activity.Finish();
		}

		/// <summary>
		/// After newest-first sorting, Next is disabled on the last (oldest) message and Previous
		/// on the first (newest). With a single message, both are disabled.
		/// </summary>
		private void RefreshNavigationViews(Storage.Message[] messages)
		{
			if (messages.Length == 0)
			{
				nextButton.Enabled = false;
				previousButton.Enabled = false;
				return;
			}

			messages = messages.OrderByDescending((m) => m.ReceivedAt).ToArray();

			nextButton.Enabled = messages.Last().Id != MessageId;
			previousButton.Enabled = messages.First().Id != MessageId;
		}

		private void PopulateViews(Storage.Message message)
		{
			// Configuration.

			Configuration con = repository.GetConfiguration(message.ConfigurationId);
			// The configuration is looked up by the message's ConfigurationId, and its Name is
			// shown.
			configurationNameView.Text = con.Name;

			// Incoming subscription.

			if (message.IncomingSubscriptionId == null)
				PopulateIncomingSubscriptionView(null);
			else
			{
				SubscriptionManager sm = (SubscriptionManager)Context.GetSystemService(Context.TelephonySubscriptionService);
				// A subscription that is no longer active returns null and is shown the same way
				// as a message with no subscription id.
				SubscriptionInfo subscriptionInfo = sm.GetActiveSubscriptionInfo(message.IncomingSubscriptionId.Value);
				if (subscriptionInfo == null)
					PopulateIncomingSubscriptionView(null);
				else
					PopulateIncomingSubscriptionView(subscriptionInfo.DisplayName);
			}

			// Sender.

			Contact sender = message.ReceivedFrom;
			// Stays null for a sender that is not linked to a contact, and the icon and name views
			// then get a null name.
			string senderContactName = null;
			if (sender.ContactId != null)
				senderContactName = Core.Contacts.Miscellaneous.GetContactName(Context.ContentResolver, sender.ContactId.Value);

			senderIconView.ContactName = senderContactName;
			senderNameView.ContactName = senderContactName;
			senderResourceView.Text = sender.Resource;

			// Received at.

			DateTimeOffset receivedAt = DateTimeOffset.FromUnixTimeMilliseconds(message.ReceivedAt);
			// ReceivedAt holds Unix milliseconds. It is shown in local time with the "g" format,
			// the culture's short date plus short time.
			receivedAtView.Text = receivedAt.ToLocalTime().ToString("g");

			// Content.

			contentView.Text = message.Content;

			// Attachments.

			var attachments = message.Attachments;

			// Synchronize matches existing rows to stored attachments by Location through
			// FindAttachment and fills them through PopulateAttachmentUi.
			attachmentsAdapter.Synchronize(attachments, FindAttachment, PopulateAttachmentUi);

			// Recipients.

			var smsRecipients = message.SmsRecipients;
			var emailRecipients = message.EmailRecipients;
			var mmsRecipients = message.MmsRecipients;

			int smsRecipientsLength = smsRecipients.Length;
			int emailRecipientsLength = emailRecipients.Length;
			int mmsRecipientsLength = mmsRecipients.Length;

			// SMS, email and MMS recipients are laid end to end in that order. For example, with 2
			// SMS, 1 email and 3 MMS recipients, SMS take indexes 0–1, email takes 2 and MMS take
			// 3–5.
			StorageRecipientWrapper[] recipients = new StorageRecipientWrapper[smsRecipientsLength + emailRecipientsLength + mmsRecipientsLength];

			for (int i = 0; i < smsRecipientsLength; i++)
			{
				var recipient = smsRecipients[i];
				StorageRecipientWrapper wrapper = new StorageRecipientWrapper(message, recipient);
				recipients[i] = wrapper;
			}

			for (int i = 0; i < emailRecipientsLength; i++)
			{
				var recipient = emailRecipients[i];
				StorageRecipientWrapper wrapper = new StorageRecipientWrapper(message, recipient);
				recipients[smsRecipientsLength + i] = wrapper;
			}

			for (int i = 0; i < mmsRecipientsLength; i++)
			{
				var recipient = mmsRecipients[i];
				StorageRecipientWrapper wrapper = new StorageRecipientWrapper(message, recipient);
				recipients[smsRecipientsLength + emailRecipientsLength + i] = wrapper;
			}

			// Rows are matched to wrappers by contact id and resource in FindRecipient, and are
			// then filled and observed by PopulateRecipientUi.
			recipientsAdapter.Synchronize(recipients, FindRecipient, PopulateRecipientUi);
		}

		private void PopulateIncomingSubscriptionView(string subscriptionName)
		{
			// A missing or blank name shows the localized unknown text in italics, so it cannot be
			// mistaken for a real subscription name.
			if (string.IsNullOrWhiteSpace(subscriptionName))
			{
				incomingSubscriptionView.Text = GetString(Resource.String.MessageFragmentUnknownIncomingSubscription);
				incomingSubscriptionView.Typeface = Typeface.DefaultFromStyle(TypefaceStyle.Italic);
			}
			else
			{
				incomingSubscriptionView.Text = subscriptionName;
				incomingSubscriptionView.Typeface = Typeface.Default;
			}
		}

		/// <summary>
		/// An attachment's Location identifies it. The method returns null when no stored
		/// attachment matches the row.
		/// </summary>
		private Storage.Message.Attachment FindAttachment(Storage.Message.Attachment[] attachments, Attachment uiAttachment)
		{
			foreach (Storage.Message.Attachment att in attachments)
			{
				if (att.Location == uiAttachment.Location)
					return att;
			}

			return null;
		}

		private void PopulateAttachmentUi(Attachment uiAttachment, Storage.Message.Attachment storageAttachment)
		{
			uiAttachment.ContentType = storageAttachment.ContentType;
			uiAttachment.FileName = storageAttachment.FileName;
			uiAttachment.Location = storageAttachment.Location;
		}

		/// <summary>
		/// Only one of the three recipient properties is set in each wrapper, according to the
		/// constructor used. A row matches when both the contact id and the resource are equal.
		/// </summary>
		private StorageRecipientWrapper FindRecipient(StorageRecipientWrapper[] wrappers, MessageRecipient uiRecipient)
		{
			foreach (StorageRecipientWrapper wrapper in wrappers)
			{
				Contact recipientContact;
				if (wrapper.SmsRecipient != null)
					recipientContact = wrapper.SmsRecipient.Contact;
				else if (wrapper.EmailRecipient != null)
					recipientContact = wrapper.EmailRecipient.Contact;
				else
					recipientContact = wrapper.MmsRecipient.Contact;

				if (recipientContact.ContactId == uiRecipient.ContactId && recipientContact.Resource == uiRecipient.ContactResource)
					return wrapper;
			}

			return null;
		}

		/// <summary>
		/// Picks the SMS, email or MMS filler by whichever recipient the wrapper holds.
		/// </summary>
		private void PopulateRecipientUi(MessageRecipient uiRecipient, StorageRecipientWrapper wrapper)
		{
			if (wrapper.SmsRecipient != null)
				PopulateSmsRecipientUi(uiRecipient, wrapper.Message, wrapper.SmsRecipient);
			else if (wrapper.EmailRecipient != null)
				PopulateEmailRecipientUi(uiRecipient, wrapper.Message, wrapper.EmailRecipient);
			else
				PopulateMmsRecipientUi(uiRecipient, wrapper.Message, wrapper.MmsRecipient);
		}

		private void PopulateSmsRecipientUi(MessageRecipient uiRecipient, Storage.Message message, Storage.Message.SmsRecipient storageRecipient)
		{
			// The contact name is looked up only for linked contacts. For unlinked ones,
			// ContactName is left as it is.
			uiRecipient.ContactId = storageRecipient.Contact.ContactId;
			if (uiRecipient.ContactId != null)
				uiRecipient.ContactName = Core.Contacts.Miscellaneous.GetContactName(Context.ContentResolver, uiRecipient.ContactId.Value);
			uiRecipient.ContactResource = storageRecipient.Contact.Resource;

			uiRecipient.IsMms = false;

			Storage.Message.SmsRecipient.Part[] parts = storageRecipient.Parts;
			// An SMS counts as sent only when every part has a SentAt. The shown time is then the
			// latest part's. For example, parts sent at 100 and 250 give SentAt 250.
			bool sent = parts.All((p) => p.SentAt != null);
			uiRecipient.Status = sent ? MessageStatus.Sent : MessageStatus.Processing;
			if (sent)
			{
				Storage.Message.SmsRecipient.Part queuedAtPart = parts.OrderByDescending((p) => p.SentAt).First();
				uiRecipient.SentAt = queuedAtPart.SentAt;
			}
			else
				uiRecipient.SentAt = null;

			// The status set here from stored data can be replaced later by the work-info
			// observer.
			Observe(uiRecipient, message, storageRecipient);
		}

		private void PopulateEmailRecipientUi(MessageRecipient uiRecipient, Storage.Message message, Storage.Message.EmailRecipient storageRecipient)
		{
			uiRecipient.ContactId = storageRecipient.Contact.ContactId;
			if (uiRecipient.ContactId != null)
				uiRecipient.ContactName = Core.Contacts.Miscellaneous.GetContactName(Context.ContentResolver, uiRecipient.ContactId.Value);
			uiRecipient.ContactResource = storageRecipient.Contact.Resource;

			uiRecipient.IsMms = false;
			// Email has a single SentAt, so sent or processing follows directly from it.
			uiRecipient.Status = storageRecipient.SentAt != null ? MessageStatus.Sent : MessageStatus.Processing;
			uiRecipient.SentAt = storageRecipient.SentAt;

			Observe(uiRecipient, message, storageRecipient);
		}

		private void PopulateMmsRecipientUi(MessageRecipient uiRecipient, Storage.Message message, Storage.Message.MmsRecipient storageRecipient)
		{
			uiRecipient.ContactId = storageRecipient.Contact.ContactId;
			if (uiRecipient.ContactId != null)
				uiRecipient.ContactName = Core.Contacts.Miscellaneous.GetContactName(Context.ContentResolver, uiRecipient.ContactId.Value);
			uiRecipient.ContactResource = storageRecipient.Contact.Resource;

			// Marked as MMS so that OnRecipientTargeted resends through the MMS worker rather than
			// the SMS worker.
			uiRecipient.IsMms = true;
			uiRecipient.Status = storageRecipient.SentAt != null ? MessageStatus.Sent : MessageStatus.Processing;
			uiRecipient.SentAt = storageRecipient.SentAt;

			Observe(uiRecipient, message, storageRecipient);
		}

		// Observation

		private class StorageRecipientWrapper
		{
			internal Storage.Message Message { get; private set; }
			internal Storage.Message.SmsRecipient SmsRecipient { get; private set; }
			internal Storage.Message.EmailRecipient EmailRecipient { get; private set; }
			internal Storage.Message.MmsRecipient MmsRecipient { get; private set; }

			private StorageRecipientWrapper(Storage.Message message)
			{
				Message = message;
			}

			internal StorageRecipientWrapper(Storage.Message message, Storage.Message.SmsRecipient recipient) : this(message)
			{
				SmsRecipient = recipient;
			}

			internal StorageRecipientWrapper(Storage.Message message, Storage.Message.EmailRecipient recipient) : this(message)
			{
				EmailRecipient = recipient;
			}

			internal StorageRecipientWrapper(Storage.Message message, Storage.Message.MmsRecipient recipient) : this(message)
			{
				MmsRecipient = recipient;
			}
		}

		/// <summary>
		/// Links one recipient row to the work-info LiveData that tracks its send job, so the
		/// observer can later be removed in RefreshViews.
		/// </summary>
		private class MessageRecipientStatusLiveData
		{
			internal MessageRecipient Recipient { get; private set; }
			internal LiveData LiveData { get; private set; }

			internal MessageRecipientStatusLiveData(MessageRecipient recipient, LiveData liveData)
			{
				Recipient = recipient;
				LiveData = liveData;
			}
		}

		/// <summary>
		/// Forwards work-info changes for one recipient row to the fragment.
		/// </summary>
		private class MessageRecipientObserver : Object, IObserver
		{
			private MessageFragment host;
			internal MessageRecipient Recipient { get; private set; }

			internal MessageRecipientObserver(MessageFragment host, MessageRecipient recipient)
			{
				this.host = host;
				Recipient = recipient;
			}

			public void OnChanged(Object eventObject)
			{
				// The LiveData yields a list of WorkInfo. The last entry's state is taken as the
				// current one, and an empty list changes nothing.
				System.Collections.IList list = (System.Collections.IList)eventObject;
				int size = list.Count;
				if (size > 0)
				{
					WorkInfo.State state = ((WorkInfo)list[size - 1]).GetState();
					host.OnMessageRecipientStatusChange(Recipient, state);
				}
			}
		}

		private void Observe(MessageRecipient uiRecipient, Storage.Message message, Storage.Message.SmsRecipient recipient)
		{
			// Rows are matched by reference. A row that already has LiveData reuses it instead of
			// querying WorkManager again.
			MessageRecipientStatusLiveData data = messageRecipientStatusLiveData.SingleOrDefault((ld) => ld.Recipient == uiRecipient);
			if (data == null)
			{
				LiveData liveData = SendSmsWorker.GetWorkInfosLiveData(Context, message, recipient);
				data = new MessageRecipientStatusLiveData(uiRecipient, liveData);
				messageRecipientStatusLiveData.Add(data);
			}

			LiveData ld = data.LiveData;
			// An observer is added only when none is attached yet, so calling PopulateViews again
			// for the same message does not stack observers. The fragment is the lifecycle owner,
			// so delivery follows its lifecycle.
			if (!ld.HasObservers)
			{
				MessageRecipientObserver observer = new MessageRecipientObserver(this, uiRecipient);
				ld.Observe(this, observer);
			}
		}

		private void Observe(MessageRecipient uiRecipient, Storage.Message message, Storage.Message.MmsRecipient recipient)
		{
			// Same steps as the SMS overload, but the LiveData comes from the MMS worker.
			MessageRecipientStatusLiveData data = messageRecipientStatusLiveData.SingleOrDefault((ld) => ld.Recipient == uiRecipient);
			if (data == null)
			{
				LiveData liveData = SendMmsWorker.GetWorkInfosLiveData(Context, message, recipient);
				data = new MessageRecipientStatusLiveData(uiRecipient, liveData);
				messageRecipientStatusLiveData.Add(data);
			}

			LiveData ld = data.LiveData;
			if (!ld.HasObservers)
			{
				MessageRecipientObserver observer = new MessageRecipientObserver(this, uiRecipient);
				ld.Observe(this, observer);
			}
		}

		private void Observe(MessageRecipient uiRecipient, Storage.Message message, Storage.Message.EmailRecipient recipient)
		{
			// Same steps as the SMS overload, but the LiveData comes from the email worker.
			MessageRecipientStatusLiveData data = messageRecipientStatusLiveData.SingleOrDefault((ld) => ld.Recipient == uiRecipient);
			if (data == null)
			{
				LiveData liveData = SendEmailWorker.GetWorkInfosLiveData(Context, message, recipient);
				data = new MessageRecipientStatusLiveData(uiRecipient, liveData);
				messageRecipientStatusLiveData.Add(data);
			}

			LiveData ld = data.LiveData;
			if (!ld.HasObservers)
			{
				MessageRecipientObserver observer = new MessageRecipientObserver(this, uiRecipient);
				ld.Observe(this, observer);
			}
		}

		private void OnMessageRecipientStatusChange(MessageRecipient recipient, WorkInfo.State state)
		{
			// Enqueued and Running map to Processing and Succeeded maps to Sent. Every other work
			// state, such as Failed, Blocked or Cancelled, maps to Errored, which makes the row
			// resendable.
			if (state == WorkInfo.State.Enqueued || state == WorkInfo.State.Running)
				recipient.Status = MessageStatus.Processing;
			else if (state == WorkInfo.State.Succeeded)
				recipient.Status = MessageStatus.Sent;
			else
				recipient.Status = MessageStatus.Errored;

			int index = IndexOf(recipient);
			recipientsAdapter.NotifyItemChanged(index);

			// The menu is prepared again after a status change, for code that depends on recipient
			// status such as IsAnyRecipientErrored.
			Activity.InvalidateOptionsMenu();
		}

		/// <summary>
		/// Finds a row by reference among the adapter's items, and returns -1 when the row is not
		/// there.
		/// </summary>
		private int IndexOf(MessageRecipient recipient)
		{
			int c = recipientsAdapter.ItemCount;
			for (int i = 0; i < c; i++)
			{
				if (recipientsAdapter[i].Entity == recipient)
					return i;
			}

			return -1;
		}

		// Repository

		private void OnRepositoryMessageSaved(Storage.Message message)
		{
			Storage.Message[] messages = null;
			// The list is reloaded only when the saved message can appear in the current
			// navigation set, meaning all configurations or the matching one.
			if (ConfigurationId == null || message.ConfigurationId == ConfigurationId)
				messages = GetMessages();

			// Repository events may arrive off the UI thread, so view work is posted there.
			// IsAdded is checked again inside because the fragment can be detached between posting
			// and running.
			if (IsAdded)
			{
				Activity.RunOnUiThread(() =>
				{
					if (IsAdded)
					{
						// The saved message object itself is used to refresh the shown message
						// without reading it again.
						if (message.Id == MessageId)
							PopulateViews(message);
						if (messages != null)
							RefreshNavigationViews(messages);
					}
				});
			}
		}

		/// <summary>
		/// Only the currently shown id matters. Clearing it through the setter also refreshes the
		/// views, the menu and the listeners.
		/// </summary>
		private void OnRepositoryMessageDeleted(long[] messageIds)
		{
			if (IsAdded)
			{
				Activity.RunOnUiThread(() =>
				{
					if (IsAdded)
					{
						if (MessageId != null && messageIds.Contains(MessageId.Value))
							MessageId = null;
					}
				});
			}
		}

		// Attachments

		private void OnAttachmentTargeted(Attachment entity, int index)
		{
			// The attachment's Location is appended to a content URI, which is opened by whichever
			// app handles its content type.
			global::Android.Net.Uri uri = global::Android.Net.Uri.Parse("content://net.ixledex.taltedex.messageAttachments/" + entity.Location);

			Intent intent = new Intent(Intent.ActionView);
			intent.SetDataAndType(uri, entity.ContentType);
			// Grants the receiving app temporary read access to the content URI.
			intent.AddFlags(ActivityFlags.GrantReadUriPermission);

			Activity.StartActivity(intent);
		}

		// Recipients

		private void OnRecipientTargeted(MessageRecipient entity, int index)
		{
			// Only failed rows react to a tap. Other rows are ignored.
			if (entity.Status == MessageStatus.Errored)
			{
				long id = MessageId.Value;
				Storage.Message message = repository.GetMessage(id);

				long? contactId = entity.ContactId;
				string resource = entity.ContactResource;
				bool mms = entity.IsMms;

				// The resource decides between email and phone sending, and IsMms then separates
				// MMS from SMS. Single finds the stored recipient by the same contact id and
				// resource pair used in FindRecipient.
				if (!resource.IsEmail())
				{
					if (!mms)
					{
						Storage.Message.SmsRecipient recipient = message.SmsRecipients.Single((r) => r.Contact.ContactId == contactId && r.Contact.Resource == resource);
						SendSmsWorker.Enqueue(Context, message, recipient);
					}
					else
					{
						Storage.Message.MmsRecipient recipient = message.MmsRecipients.Single((r) => r.Contact.ContactId == contactId && r.Contact.Resource == resource);
						SendMmsWorker.Enqueue(Context, message, recipient);
					}
				}
				else
				{
					Storage.Message.EmailRecipient recipient = message.EmailRecipients.Single((r) => r.Contact.ContactId == contactId && r.Contact.Resource == resource);
					SendEmailWorker.Enqueue(Context, message, recipient);
				}

				// Only the new work is enqueued here. The row's status updates once the observed
				// work info changes.
				Toast.MakeText(Activity, Resource.String.ResendRecipientToast, ToastLength.Long).Show();
			}
		}

		/// <summary>
		/// Requires a shown message. It hands the whole stored message to
		/// EnqueueSendPendingRecipients.
		/// </summary>
		internal void SendPendingRecipients()
		{
			long id = MessageId.Value;
			Storage.Message message = repository.GetMessage(id);
			Core.Messaging.Miscellaneous.EnqueueSendPendingRecipients(Context, message);
		}

		// Clean.

		public override void OnDestroy()
		{
			// The repository is shared and outlives this fragment, so its event handlers are
			// removed here so that it no longer holds the fragment or calls into it.
			repository.OnMessageSaved -= OnRepositoryMessageSaved;
			repository.OnMessagesDeleted -= OnRepositoryMessageDeleted;
			base.OnDestroy();
		}
	}
}
