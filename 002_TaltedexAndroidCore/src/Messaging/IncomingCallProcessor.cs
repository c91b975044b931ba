/*
 * Turns one incoming call into forwarding messages. The public Process logs the event and turns a
 * null caller into an empty string. It runs every active configuration through the
 * per-configuration overload, then saves all produced messages in one batch and returns them. The
 * per-configuration overload checks its filters in a fixed order and returns the first failing
 * cause with no message. When every check passes, it builds the content from the call notification
 * text, resolves the caller's contact ID and recipients, and returns a storage message. A blank
 * caller, with READ_CALL_LOG not granted while some active configuration targets calls, raises a
 * permission notification, but processing still continues.
 */
using Android.Content;
using AndroidX.Core.Content;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Contact = Taltedex.Android.Core.Storage.Contact;
using Taltedex.Android.Core.Support;
using System.Linq;
using System.Text;

using static Android.Manifest.Permission;

namespace Taltedex.Android.Core.Messaging;

internal class IncomingCallProcessor : IncomingSmsLikeProcessor
{
    internal IncomingCallProcessor(Context context) : base(context) { }

    internal Message[] Process(IncomingCallEvent incomingCallEvent)
    {
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Processing incoming call.");

        // An absent caller becomes an empty string, so the string checks and log lines below never
        // see null; the blank-caller check in the next overload then catches it.
        var caller = incomingCallEvent.Caller ?? string.Empty;
        var incomingSubscriptionId = incomingCallEvent.IncomingSubscriptionId;
        var receivedAt = incomingCallEvent.ReceivedAt;
        var messages = Process(incomingSubscriptionId, caller, receivedAt);

        // Saving waits until every configuration has been processed, so all messages from one call
        // are stored together.
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Saving {messages.Length} new messages.");
        SaveNewMessages(messages);
        return messages;
    }

    private Message[] Process(int? incomingSubscriptionId, string caller, long receivedAt)
    {
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Processing incoming call from \"{caller}\".");

        var messages = new List<Message>();
        // The Where filter is deferred, so the Any check and the foreach below each enumerate the
        // retrieved configurations and filter them again.
        var configurations = Repository.GetConfigurations().Where(c => c.IsActive);

        // A blank caller only prompts for the call-log permission when at least one active
        // configuration targets calls; either way the loop below still runs with the blank caller.
        if (string.IsNullOrWhiteSpace(caller))
        {
            var anyTargettingCalls = configurations.Any(c => c.Targets.HasFlag(Configuration.Target.Calls));
            var callLogPermissionGranted = ContextCompat.CheckSelfPermission(Context, ReadCallLog) == global::Android.Content.PM.Permission.Granted;
            if (anyTargettingCalls && !callLogPermissionGranted)
                ShowReadCallLogPermissionNeededNotification();
        }

        foreach (var configuration in configurations)
        {
            // The ignore cause is discarded here; only configurations that yield a message
            // contribute to the result.
            var (_, message) = Process(configuration, incomingSubscriptionId, caller, receivedAt);
            if (message != null)
                messages.Add(message);
        }

        return messages.ToArray();
    }

    /// <summary>
    /// The checks run in this order and stop at the first failure, so a configuration lacking the
    /// Calls flag reports NoCallTargeting even if its subscription or schedule also would not
    /// match.
    /// </summary>
    internal (IgnoredMessageCause, Message?) Process(Configuration configuration, int? incomingSubscriptionId, string caller, long receivedAt)
    {
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Processing incoming call against configuration \"{configuration.Name}\".");

        // Preprocess - Don't forward when...

        if (!configuration.Targets.HasFlag(Configuration.Target.Calls))
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Configuration has target incoming calls flag disabled. Skipping.");
            return (IgnoredMessageCause.NoCallTargeting, null);
        }

        if (!IsConfigurationTargetingIncomingSubscription(configuration, incomingSubscriptionId))
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Configuration does not target incoming subscription ID. Skipping.");
            return (IgnoredMessageCause.IncomingSubscriptionNotTargeted, null);
        }

        if (!IsConfigurationTargetingAtTime(configuration, receivedAt))
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Call received outside of configuration target time. Skipping.");
            return (IgnoredMessageCause.BreakScheduleTargeting, null);
        }

        if (!IsConfigurationTargetingSender(configuration, caller))
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Configuration does not target caller. Skipping.");
            return (IgnoredMessageCause.SenderNotTargeted, null);
        }


        // Pre-output - Set contents

        var callNotificationContent = configuration.CallNotificationContent;
        // The notification text is used as the whole body; nothing from the call itself goes into
        // it except optional sender information.
        var content = new StringBuilder(callNotificationContent);

        // ProcessAppendSenderInfo receives the configured text, and any non-null result is placed
        // in front of it at index 0.
        var senderInformation = ProcessAppendSenderInfo(configuration, caller, callNotificationContent);
        if (senderInformation != null)
            content.Insert(0, senderInformation);

        var sender = new Contact();
        // A missing contacts permission does not abort the message: the sender keeps its default
        // ContactId, a permission notification is shown, and processing goes on.
        try
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Retrieving contact ID for caller.");
            sender.ContactId = Contacts.Miscellaneous.GetContactId(Context.ContentResolver!, caller);
        }
        catch (ReadContactsUnauthorizedException)
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Warning, $"Read Contacts Permission not granted. Proceeding without contact ID.");

            ShowReadContactsPermissionNeededNotification();
        }

        // The caller number is stored on the sender whether or not the contact lookup succeeded.
        sender.Resource = caller;


        // Output - What to do now, we know the outcome of processing.

        var resolvedOutputContacts = FlattenToContacts(configuration, sender);
        // Recipients are resolved after the contact lookup, so a configuration with no recipients
        // still performs that lookup before it is skipped.
        if (resolvedOutputContacts.Length == 0)
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Configuration does not forward to any recipients. Skipping.");
            return (IgnoredMessageCause.NoTargetedRecipients, null);
        }

        var contentString = content.ToString();
        // The message is only built here, not saved; the public Process saves it with the others.
        var message = ToStorageMessage(configuration, incomingSubscriptionId, sender, resolvedOutputContacts, contentString, receivedAt);
        return (IgnoredMessageCause.None, message);
    }

    private void ShowReadCallLogPermissionNeededNotification()
    {
        var notificationsManager = new NotificationsManager(Context);
        notificationsManager.ShowReadCallLogPermissionNeededNotification();
    }
}
