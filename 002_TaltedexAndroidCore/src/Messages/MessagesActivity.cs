/*
 * Lists stored messages and keeps the list in step with the repository and with background send
 * work; the user can filter by configuration, resend failed messages and delete rows. OnCreate
 * finds the list fragment and an optional detail fragment, and whether the detail fragment exists
 * decides if tapping a row shows the message in place or starts MessageActivity. OnPostCreate
 * restores state, fills the list and subscribes to fragment and repository events, and OnDestroy
 * drops the repository subscriptions. When filling rows throws the contacts-permission exception,
 * the activity asks for the permission and pauses syncing until the answer, finishing if it is
 * refused. Each shown message gets one observer per recipient, and their work states drive the
 * row's status.
 */
using AndroidX.Work;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Permissions;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Messaging;
using static Taltedex.Android.Core.Resource.Id;
using static Taltedex.Android.Core.Resource.Layout;
using static Taltedex.Android.Core.Resource.Menu;
using static Taltedex.Android.Core.Resource.String;
using AndroidX.RecyclerView.Widget;
using Android.Runtime;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.Ads;
using Android.Content.PM;

namespace Taltedex.Android.Core.Messages
{
    [Activity(Label = "@string/MessagesActivityLabel")]
    internal class MessagesActivity : AdActivity, IPermissionRequestsAssistable
    {
        /// <summary>
        /// The tags let RestoreInstanceState find a filter dialog that was recreated, and keep the
        /// warning alert apart from it.
        /// </summary>
        private const string FilterTag = "filter";
        private const string FilterAlertTag = "filterAlert";

        /// <summary>
        /// OnRequestPermissionsResult uses this code to tell this activity's contacts request from
        /// others, which go to the base class.
        /// </summary>
        private const int PermissionsRequestCode = 1;

        private Repository repository;
        private PermissionRequestsHelper permissionsHelper;

        /// <summary>
        /// Holds one observer per recipient of each shown message, so several observers share one
        /// UI message and OnMessageRecipientStatusChange combines their states. Entries are added
        /// in Observe and are not removed in this class.
        /// </summary>
        private List<MessageRecipientObserver> messageRecipientObservers;

        /// <summary>
        /// Null means no filter, so every stored message is listed; otherwise only that
        /// configuration's messages are shown. The value is saved across recreation and passed on
        /// to MessageActivity.
        /// </summary>
        private long? filterConfigurationId;
        /// <summary>
        /// True while the contacts permission request is outstanding. Both sync methods do nothing
        /// in the meantime, and OnPermissionsResult runs the sync once the answer arrives.
        /// </summary>
        private bool isRequestingPermissions;

        private MessagesFragment messagesFragment;
        /// <summary>
        /// This is null when the layout has no detail pane, and
        /// IsMessageDetailsFunctionalityAvailable guards every use of it.
        /// </summary>
        private MessageFragment messageFragment;
        
        FragmentManager IPermissionRequestsAssistable.FragmentManager { get { return SupportFragmentManager; } }

        private bool IsMessageDetailsFunctionalityAvailable { get { return messageFragment != null; } }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MessagesActivity);
            repository = Repository.GetInstance();
            permissionsHelper = new PermissionRequestsHelper(this, this);
            messageRecipientObservers = new List<MessageRecipientObserver>();
            
            messagesFragment = Miscellaneous.FindFragmentById<MessagesFragment>(SupportFragmentManager, MessagesActivityMessagesFragment);
            messageFragment = Miscellaneous.FindFragmentById<MessageFragment>(SupportFragmentManager, MessagesActivityMessageFragment);
        }

        protected override void OnPostCreate(Bundle? savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            // A null bundle means a fresh start. Otherwise the permission, filter and dialog state
            // from OnSaveInstanceState is read back before the list is filled, so the first sync
            // already uses the restored filter.
            if (savedInstanceState == null)
            {
                InitializeInstanceState();
            }
            else
            {
                RestoreInstanceState(savedInstanceState);
            }
            // The list is filled before the event handlers are attached, so this first fill never
            // reaches OnMessagesCountChange.
            SynchronizeUiMessages();
            messagesFragment.OnItemCountChange += OnMessagesCountChange;
            messagesFragment.OnActionModeActiveChange += OnActionModeActiveChange;
            messagesFragment.OnEntityTarget += OnMessageTarget;

            if (IsMessageDetailsFunctionalityAvailable)
            {
                messageFragment.OnMessageIdTargetChange += OnMessageFragmentIdTargetChange;
            }

            repository.OnMessageSaved += OnMessageSaved;
            repository.OnMessagesDeleted += OnMessagesDeleted;

            // An action mode that was active before recreation is started again for the restored
            // fragment.
            if (messagesFragment.IsActionModeActive)
            {
                messagesFragment.StartActivityActionMode();
            }
        }

        private void InitializeInstanceState()
        {
            // Nothing to initialize.
        }

        private void RestoreInstanceState(Bundle bundle)
        {
            Bundle permissionsHelperBundle = bundle.GetBundle("permissionsHelper");
            permissionsHelper.RestoreInstanceState(permissionsHelperBundle);
            isRequestingPermissions = bundle.GetBoolean("isRequestingPermissions");
            filterConfigurationId = Miscellaneous.GetNullableLong(bundle, nameof(filterConfigurationId));
            // A filter dialog recreated by the fragment manager comes back without this activity's
            // handlers. They are attached again here so that a choice made in the dialog still
            // reaches the activity.
            MessagesFilterDialog? filterDialog = Miscellaneous.FindFragmentByTag<MessagesFilterDialog>(SupportFragmentManager, FilterTag);
            if (filterDialog != null)
            {
                filterDialog.OnFilterSelectionComplete += OnFilterSelectionComplete;
                filterDialog.OnFilterSelectionCancel += OnFilterSelectionCancel;
            }
        }

        private void SynchronizeUiMessages()
        {
            // Nothing is synced while a permission request is pending; OnPermissionsResult calls
            // this again once access is granted.
            if (!isRequestingPermissions)
            {
                Repository repository = Repository.GetInstance();
                Storage.Message[] messages = GetFilteredMessages(repository);
                try
                {
                    // The fragment pairs rows with stored messages through FindStorageMessage and
                    // fills rows through PopulateMessageUi.
                    messagesFragment.Synchronize(messages, FindStorageMessage, PopulateMessageUi);
                }
                catch (ReadContactsUnauthorizedException)
                {
                    OnReadContactsUnauthorized();
                }
            }
        }

        private void SynchronizeUiMessage(Storage.Message message)
        {
            if (!isRequestingPermissions)
            {
                try
                {
                    // This single-message variant serves repository saves; MatchStorageMessage
                    // pairs the one stored message with its row by id.
                    messagesFragment.Synchronize(message, MatchStorageMessage, PopulateMessageUi);
                }
                catch (ReadContactsUnauthorizedException)
                {
                    OnReadContactsUnauthorized();
                }
            }
        }

        private void OnReadContactsUnauthorized()
        {
            // The flag is set before the request, so any sync triggered before the result arrives
            // is skipped.
            isRequestingPermissions = true;
            permissionsHelper.RequestPermissions(PermissionsRequestCode, new string[] { global::Android.Manifest.Permission.ReadContacts });
        }

        public string GetRequestPermissionRationale(int requestCode, string permission)
        {
            // The same rationale serves every request, since contacts is the only permission this
            // activity requests.
            return GetString(MessagesReadContactsPermissionRationale);
        }

        public void RequestPermissions(int requestCode, string[] permissions)
        {
            // Forwards to the platform overload, which takes the permissions before the request
            // code.
            RequestPermissions(permissions, requestCode);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == PermissionsRequestCode)
            {
                // Every requested permission must be granted; one denial counts as refusal, and so
                // does an empty result, which means the request was interrupted.
                if (grantResults.Length == 0)
                {
                    OnPermissionsResult(false);
                    return;
                }
                foreach (var grantResult in grantResults)
                {
                    if (grantResult != Permission.Granted)
                    {
                        OnPermissionsResult(false);
                        return;
                    }
                }
                OnPermissionsResult(true);
            }
            else
            {
                // Request codes this activity did not issue go to the base class unchanged.
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }           
        }

        private void OnPermissionsResult(bool granted)
        {
            // The flag is cleared first so the sync below is not skipped.
            isRequestingPermissions = false;
            if (granted)
            {
                SynchronizeUiMessages();
                // The sync can change which rows are errored, and that decides whether the resend
                // item is shown.
                InvalidateOptionsMenu();
                NotificationsManager notificationsManager = new NotificationsManager(this);
                // The notification asking for the contacts permission is no longer needed once the
                // permission is granted.
                notificationsManager.DismissReadContactsPermissionNeededNotification();
            }
            else
            {
                // Without the permission the rows cannot be filled, so the activity closes.
                Finish();
            }
        }

        private Storage.Message FindStorageMessage(Storage.Message[] messages, Messages.Message uiMessage)
        {
            // SingleOrDefault returns null when no stored message has the row's id, and throws
            // InvalidOperationException if two share it.
            return messages.SingleOrDefault(m => MatchStorageMessage(m, uiMessage));
        }

        private bool MatchStorageMessage(Storage.Message message, Messages.Message uiMessage)
        {
            return message.Id == uiMessage.Id;
        }

        private Storage.Message[] GetFilteredMessages(Repository repository)
        {
            Storage.Message[] messages;
            if (filterConfigurationId == null)
            {
                // With no filter, every stored message is read; with one, only that
                // configuration's messages are read. OnMessagesCountChange compares rows against
                // this same set.
                messages = repository.GetMessages();
            }
            else
            {
                messages = repository.GetMessages((long)filterConfigurationId);
            }
            return messages;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            Bundle permissionsHelperBundle = permissionsHelper.OnSaveInstanceState();
            outState.PutBundle("permissionsHelper", permissionsHelperBundle);
            outState.PutBoolean("isRequestingPermissions", isRequestingPermissions);
            // The value is saved under the field-name key that RestoreInstanceState reads with
            // nameof.
            Miscellaneous.PutNullableLong(outState, nameof(filterConfigurationId), filterConfigurationId);
        }

        private void OnActionModeActiveChange(bool oldValue, bool newValue)
        {
            // Runs whenever the action mode turns on or off. It clears the row selection and
            // empties the detail pane, and only then starts the mode if it is turning on.
            messagesFragment.DeselectAll();

            if (IsMessageDetailsFunctionalityAvailable)
            {
                messageFragment.MessageId = null;
            }

            if (newValue)
            {
                messagesFragment.StartActivityActionMode();
            }
        }

        private void OnMessageTarget(Messages.Message entity, int index)
        {
            // With a detail pane the message opens in place; otherwise a separate MessageActivity
            // is started.
            if (IsMessageDetailsFunctionalityAvailable)
            {
                messageFragment.MessageId = entity.Id;
            }
            else
            {
                LaunchMessageActivity(entity.Id);
            }
        }

        private void LaunchMessageActivity(long messageId)
        {
            Intent messageActivityIntent = new Intent(this, typeof(MessageActivity));
            Bundle bundle = new Bundle();
            bundle.PutLong("messageId", messageId);
            // The current filter travels with the message id, so the detail screen gets the same
            // configuration.
            Miscellaneous.PutNullableLong(bundle, "configurationId", filterConfigurationId);
            messageActivityIntent.PutExtras(bundle);
            StartActivity(messageActivityIntent);
        }

        private void OnMessageFragmentIdTargetChange(long? messageId)
        {
            // The list selection mirrors the detail pane: all rows are deselected, then at most
            // the one row with the shown id is selected, and none when the pane is cleared.
            messagesFragment.DeselectAll();
            
            if (messageId != null)
            {
                int messageCount = messagesFragment.ItemCount;
                // A linear scan by id that stops at the first match. For example, if the rows hold
                // ids 7, 9, 4 and the pane shows 4, index 2 is selected.
                for (int i = 0; i < messageCount; i++)
                {
                    long loopMessageId = messagesFragment[i].Id;
                    if (loopMessageId == messageId)
                    {
                        messagesFragment.Select(i, true);
                        break;
                    }
                }
            }
        }

        private void PopulateMessageUi(Messages.Message messageUi, Storage.Message storageMessage)
        {
            // The nullable stored id is cast directly when it is copied into the row.
            long id = (long)storageMessage.Id;
            messageUi.Id = id;

            Storage.Contact from = storageMessage.ReceivedFrom;
            // A sender with no linked contact shows the raw resource. A linked sender shows the
            // contact's name, or the resource when the lookup returns null.
            if (from.ContactId == null)
            {
                messageUi.ReceivedFrom = from.Resource;
            }
            else
            {
                string? contactName = Core.Contacts.Miscellaneous.GetContactName(ContentResolver, (long)from.ContactId);
                messageUi.ReceivedFrom = contactName ?? from.Resource;
            }
            
            messageUi.ReceivedOn = storageMessage.ReceivedAt;
            messageUi.Content = storageMessage.Content;
            messageUi.AttachmentsCount = storageMessage.Attachments.Length;

            // This is the starting status, taken from storage. A message is Sent only when every
            // email and MMS recipient and every part of every SMS recipient has a send time. A
            // message with no recipients also counts as Sent, since All is true on an empty
            // sequence.
            bool isSent = storageMessage.EmailRecipients.All(r => r.SentAt != null) &&
                storageMessage.MmsRecipients.All(r => r.SentAt != null) &&
                storageMessage.SmsRecipients.SelectMany(r => r.Parts).All(r => r.SentAt != null);

            messageUi.Status = isSent ? MessageStatus.Sent : MessageStatus.Errored;
            // Observing after the row is filled lets live work states replace the status set just
            // above.
            Observe(messageUi, storageMessage);
        }

        private void Observe(Messages.Message message, Storage.Message storageMessage)
        {
            // Matching is by reference to the UI message object, so a row that is filled again
            // keeps its first observers and no duplicates are added.
            if (messageRecipientObservers.Any(o => o.Message == message))
            {
                return;
            }

            foreach (Storage.Message.SmsRecipient recipient in storageMessage.SmsRecipients)
            {
                // Each recipient gets its own observer on its own send-work LiveData. The LiveData
                // is tied to this activity's lifecycle, so updates stop with it.
                LiveData infoLiveData = SendSmsWorker.GetWorkInfosLiveData(this, storageMessage, recipient);
                MessageRecipientObserver observer = new MessageRecipientObserver(this, message);
                messageRecipientObservers.Add(observer);
                infoLiveData.Observe(this, observer);
            }

            foreach (Storage.Message.MmsRecipient recipient in storageMessage.MmsRecipients)
            {
                LiveData infoLiveData = SendMmsWorker.GetWorkInfosLiveData(this, storageMessage, recipient);
                MessageRecipientObserver observer = new MessageRecipientObserver(this, message);
                messageRecipientObservers.Add(observer);
                infoLiveData.Observe(this, observer);
            }

            foreach (Storage.Message.EmailRecipient recipient in storageMessage.EmailRecipients)
            {
                LiveData infoLiveData = SendEmailWorker.GetWorkInfosLiveData(this, storageMessage, recipient);
                MessageRecipientObserver observer = new MessageRecipientObserver(this, message);
                messageRecipientObservers.Add(observer);
                infoLiveData.Observe(this, observer);
            }
        }

        private void OnMessageRecipientStatusChange(Messages.Message message)
        {
            // All observers of the message are combined. Any queued or running recipient makes it
            // Processing; otherwise all Succeeded means Sent, and anything else means Errored. For
            // example, Succeeded with Running gives Processing, and Succeeded with Failed gives
            // Errored.
            var observers = messageRecipientObservers.Where(o => o.Message == message);
            if (observers.Any(o => o.State == WorkInfo.State.Enqueued ||
                o.State == WorkInfo.State.Running))
            {
                message.Status = MessageStatus.Processing;
            }
            else if (observers.All(o => o.State == WorkInfo.State.Succeeded))
            {
                message.Status = MessageStatus.Sent;
            }
            else
            {
                message.Status = MessageStatus.Errored;
            }
            messagesFragment.NotifyItemChanged(message);
            // A status change can add or remove an errored row, which toggles the resend menu
            // item.
            InvalidateOptionsMenu();
        }

        private void OnMessageSaved(Storage.Message message)
        {
            // The work is posted to the UI thread. IsDestroyed is checked again inside, because
            // the activity can be destroyed before the posted action runs.
            if (!IsDestroyed)
            {
                RunOnUiThread(() =>
                {
                    if (!IsDestroyed)
                    {
                        // While a filter is set, saves for other configurations are ignored, so
                        // they never appear in the filtered list.
                        if (filterConfigurationId == null ||
                            message.ConfigurationId == filterConfigurationId)
                        {
                            SynchronizeUiMessage(message);
                            InvalidateOptionsMenu();
                        }                        
                    }
                });
            }
        }

        private void OnMessagesDeleted(long[] messageIds)
        {
            if (!IsDestroyed)
            {
                RunOnUiThread(() =>
                {
                    if (!IsDestroyed)
                    {
                        // Collects the row indices of the deleted ids in ascending order. For
                        // example, rows with ids 5, 8, 3 and deleted ids 3, 5 give indices 0 and
                        // 2, which RemoveBulk receives in one call.
                        int removedMessagesCount = messageIds.Length;

                        int uiMessagesCount = messagesFragment.ItemCount;
                        List<int> removeIndicesInOrder = new List<int>();
                        for (int i = 0; i < uiMessagesCount; i++)
                        {
                            long messageId = messagesFragment[i].Id;
                            for (int j = 0; j < removedMessagesCount; j++)
                            {
                                if (messageIds[j] == messageId)
                                {
                                    removeIndicesInOrder.Add(i);
                                    break;
                                }
                            }
                        }

                        // The count handler is detached because it would treat these removals as
                        // user deletions and delete from storage again, so the menu it would
                        // refresh is refreshed here.
                        messagesFragment.OnItemCountChange -= OnMessagesCountChange;
                        messagesFragment.RemoveBulk(removeIndicesInOrder.ToArray());
                        messagesFragment.OnItemCountChange += OnMessagesCountChange;
                        InvalidateOptionsMenu();
                    }
                });
            }
        }

        public override bool OnCreateOptionsMenu(IMenu? menu)
        {
            MenuInflater.Inflate(Resource.Menu.MessagesActivity, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu? menu)
        {
            // The resend item is visible only when at least one row is Errored.
            bool anyErrored = false;
            int messagesCount = messagesFragment.ItemCount;
            for (int i = 0; i < messagesCount; i++)
            {
                if (messagesFragment[i].Status == MessageStatus.Errored)
                {
                    anyErrored = true;
                    break;
                }
            }
            menu.FindItem(SendPending).SetVisible(anyErrored);

            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // SendPending resends the failed messages, and Filter lets the user pick a
            // configuration.
            if (item.ItemId == SendPending)
            {
                OnSendPending();
                return true;
            }
            else if (item.ItemId == Filter)
            {
                OnFilter();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void OnSendPending()
        {
            int messageCount = messagesFragment.ItemCount;
            // Each errored row's stored message is reloaded by id and handed to
            // EnqueueSendPendingRecipients, and other rows are skipped. The toast shows even when
            // no row was errored.
            for (int i = 0; i < messageCount; i++)
            {
                Messages.Message message = messagesFragment[i];
                if (message.Status == MessageStatus.Errored)
                {
                    Storage.Message storageMessage = repository.GetMessage(message.Id);
                    Messaging.Miscellaneous.EnqueueSendPendingRecipients(this, storageMessage);
                }
            }
            Toast.MakeText(this, ResendMessagesToast, ToastLength.Long).Show();
        }

        private void OnFilter()
        {
            Configuration[] configurations = Repository.GetInstance().GetConfigurations();
            int configurationCount = configurations.Length;
            string? alertMessage = null;

            // With no configurations or only one, a warning explains this instead of opening the
            // dialog; with two or more, the dialog opens.
            if (configurationCount == 0)
            {
                alertMessage = GetString(FilterNoConfigurationsMessageFormat);
            }
            else if (configurationCount == 1)
            {
                string configurationName = configurations[0].Name;
                alertMessage = GetString(FilterLimitedConfigurationsMessageFormat, configurationName);
            }

            if (alertMessage != null)
            {
                new WarningAlertDialogFragment(GetString(FilterConfigurationsTitle), alertMessage)
                .Show(SupportFragmentManager, FilterAlertTag);
            }
            else
            {
                LaunchMessagesFilterDialog();
            }
        }

        private void LaunchMessagesFilterDialog()
        {
            // The dialog starts from the current filter. Its handlers are attached here, and
            // attached again in RestoreInstanceState after recreation.
            MessagesFilterDialog dialog = new MessagesFilterDialog(filterConfigurationId);
            dialog.OnFilterSelectionComplete += OnFilterSelectionComplete;
            dialog.OnFilterSelectionCancel += OnFilterSelectionCancel;
            dialog.Show(SupportFragmentManager, FilterTag);
        }

        private void OnFilterSelectionComplete(long? configurationId)
        {
            filterConfigurationId = configurationId;
            if (IsMessageDetailsFunctionalityAvailable)
            {
                // The detail pane receives the new filter as well.
                messageFragment.ConfigurationId = configurationId;
            }
            // As in OnMessagesDeleted, the count handler is detached so that rows dropped by the
            // new filter are not handled as user deletions.
            messagesFragment.OnItemCountChange -= OnMessagesCountChange;
            SynchronizeUiMessages();
            messagesFragment.OnItemCountChange += OnMessagesCountChange;
            InvalidateOptionsMenu();
        }

        private void OnFilterSelectionCancel()
        {
            // Do nothing.
        }

        /// <summary>
        /// A drop in row count means the user deleted rows: every stored message without a row is
        /// deleted together with its attachment files. This compares against only the stored
        /// messages that match the current filter, so messages hidden by the filter are kept.
        /// </summary>
        private void OnMessagesCountChange(int oldCount, int newCount)
        {
            // If the count grows or stays the same, only the menu is refreshed. On a drop, each
            // filtered stored message is looked up among the rows by id: stored ids 1, 2, 3 with
            // rows 1, 3 delete message 2 and its attachment files.
            if (oldCount > newCount)
            {
                Repository repository = Repository.GetInstance();
                List<Storage.Message> missingUiMessages = new List<Storage.Message>();
                Storage.Message[] messages = GetFilteredMessages(repository);
                int uiMessageCount = messagesFragment.ItemCount;
                foreach (Storage.Message message in messages)
                {
                    bool found = false;
                    long messageId = (long)message.Id;
                    for (int i = 0; i < uiMessageCount; i++)
                    {
                        if (messagesFragment[i].Id == messageId)
                        {
                            found = true; // This one should not be deleted.
                            break;
                        }
                    }
                    if (!found)
                    {
                        missingUiMessages.Add(message);
                    }
                }
                long[] idsToDelete = missingUiMessages.Select(m => (long)m.Id).ToArray();
                // The storage records are deleted first, then the attachment files of the same
                // messages.
                repository.DeleteMessages(idsToDelete);

                foreach (Storage.Message message in missingUiMessages)
                {
                    Core.Storage.Miscellaneous.DeleteAttachmentFiles(message, this);
                }
            }

            InvalidateOptionsMenu();
        }

        protected override void OnDestroy()
        {
            // The repository comes from GetInstance, so its handlers are removed here to stop
            // events reaching this destroyed activity.
            repository.OnMessageSaved -= OnMessageSaved;
            repository.OnMessagesDeleted -= OnMessagesDeleted;
            base.OnDestroy();
        }

        /// <summary>
        /// Keeps the latest work state of one recipient's send work and reports each change to the
        /// host, which combines it with the states of the message's other recipients.
        /// </summary>
        private class MessageRecipientObserver : Java.Lang.Object, IObserver
        {
            private MessagesActivity host;

            internal Messages.Message Message { get; private set; }
            internal WorkInfo.State State { get; private set; }

            internal MessageRecipientObserver(MessagesActivity host, Messages.Message message)
            {
                this.host = host;
                Message = message;
            }

            public void OnChanged(Java.Lang.Object? eventObject)
            {
                // The LiveData delivers a list of WorkInfo, and its last entry is taken as the
                // current state. An empty list leaves State unchanged and reports nothing.
                var infoList = (System.Collections.IList)eventObject;
                int lastIndex = infoList.Count - 1;
                if (lastIndex >= 0)
                {
                    WorkInfo info = (WorkInfo)infoList[lastIndex];
                    State = info.GetState();
                    host.OnMessageRecipientStatusChange(Message);
                }
            }
        }
    }
}
