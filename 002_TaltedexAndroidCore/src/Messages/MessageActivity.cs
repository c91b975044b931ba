namespace Taltedex.Android.Core.Messages;

using global::Android.App;
using global::Android.OS;
using global::Android.Util;
using global::Android.Views;
using global::Android.Widget;

using Taltedex.Android.Core.Storage;

using _Microsoft.Android.Resource.Designer;

/// <summary>
/// The sender for sending a message to one or more accounts
/// </summary>
[Activity(Label = "@string/MessageActivityLabel")]
internal class MessageActivity : Ads.AdActivity
{
    /// <summary>
    /// The extra for the id of the message
    /// </summary>
    internal const string MessageIdExtra = "messageId";
    /// <summary>
    /// The extra for option <see cref="ConfigurationId"/>
    /// </summary>
    internal const string ConfigurationIdExtra = "configurationId";
    /// <summary>
    /// The repository for accessing the database
    /// </summary>
    private Repository repository;
    /// <summary>
    /// The associated message fragment
    /// </summary>
    private MessageFragment messageFragment;
    /// <inheritdoc/>
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Resource.Layout.MessageActivity);
        repository = Repository.GetInstance();
        messageFragment = Core.Miscellaneous.FindFragmentById<MessageFragment>(SupportFragmentManager, Resource.Id.MessageActivityMessageFragment);
        repository.OnMessageSaved += OnMessageSaved;
    }
    /// <inheritdoc/>
    protected override void OnPostCreate(Bundle savedInstanceState)
    {
        base.OnPostCreate(savedInstanceState);
        // Subscribed before the ids are set below, so the change raised by assigning the message
        // id reaches this handler.
        messageFragment.OnMessageIdTargetChange += OnMessageIdTargetChange;
        if (savedInstanceState is null)
        {
            InitializeInstanceState();
        }
        else
        {
            RestoreInstanceState(savedInstanceState);
        }
    }
    /// <summary>
    /// Initializes the activity's state when no state is available
    /// </summary>
    private void InitializeInstanceState()
    {
        var extras = Intent.Extras;
        // A missing extra reads as zero.
        var messageId = extras.GetLong(MessageIdExtra);
        var configurationId = Core.Miscellaneous.GetNullableLong(extras, ConfigurationIdExtra);
        // The configuration id is assigned before the message id, so it is already in place when
        // setting the message id raises a target change.
        messageFragment.ConfigurationId = configurationId;
        messageFragment.MessageId = messageId;
    }
    /// <summary>
    /// Restores the activity's state
    /// </summary>
    private void RestoreInstanceState(Bundle bundle)
    {
    }
    /// <summary>
    /// Invoked when the current message id target is changed
    /// </summary>
    private void OnMessageIdTargetChange(long? messageId)
    {
        // A null target means the message no longer exists, so the screen closes.
        if (messageId is null)
        {
            Finish();
        }
        else
        {
            InvalidateOptionsMenu();
        }
    }
    /// <summary>
    /// Invoked when a message is saved
    /// </summary>
    private void OnMessageSaved(Storage.Message message)
    {
        // Repository events can fire after this activity is gone, so the check skips posting work
        // to a destroyed screen.
        if (IsDestroyed is false)
        {
            RunOnUiThread(() =>
            {
                // Checked again on the UI thread because the activity may have been destroyed
                // between posting and running.
                if (IsDestroyed is false)
                {
                    var idOne = messageFragment.MessageId;
                    var idTwo = message.Id;
                    // Saves of other messages are ignored; only the displayed message can change
                    // which menu items apply.
                    if (idOne == idTwo)
                    {
                        InvalidateOptionsMenu();
                    }
                }
            });
        }
    }
    /// <inheritdoc/>
    public override bool OnCreateOptionsMenu(IMenu menu)
    {
        MenuInflater.Inflate(Resource.Menu.MessageActivity, menu);
        return true;
    }
    /// <inheritdoc/>
    public override bool OnPrepareOptionsMenu(IMenu menu)
    {
        var anyErrored = messageFragment.IsAnyRecipientErrored();
        // The resend action is shown only while at least one recipient has errored.
        menu.FindItem(Resource.Id.SendPending).SetVisible(anyErrored);
        return base.OnPrepareOptionsMenu(menu);
    }
    /// <inheritdoc/>
    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        if (item.ItemId == Resource.Id.SendPending)
        {
            OnSendPending();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }
    /// <summary>
    /// Invoked when the send pending action item is executed
    /// </summary>
    private void OnSendPending()
    {
        messageFragment.SendPendingRecipients();
        Toast.MakeText(this, Resource.String.ResendRecipientsToast, ToastLength.Long).Show();
    }
    /// <inheritdoc/>
    protected override void OnDestroy()
    {
        // Unsubscribing here is required because the repository instance outlives the activity and
        // would otherwise keep it reachable and keep calling into it.
        repository.OnMessageSaved -= OnMessageSaved;
        base.OnDestroy();
    }
}
