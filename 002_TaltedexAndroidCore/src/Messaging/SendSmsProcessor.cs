using Android.Content;
using Android.Content.PM;

using Android.Telephony;

using AndroidX.Core.Content;

using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;

using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;

namespace Taltedex.Android.Core.Messaging;

/// <summary>
/// Sends one recipient's SMS and blocks the worker thread until the platform reports a status for
/// every part sent.
/// </summary>
internal class SendSmsProcessor : SendMessageProcessor, IDisposable
{
    /// <summary>
    /// Counts outstanding part statuses; locking on it serialises setup against status callbacks.
    /// </summary>
    private CountdownEvent smsStatusSignal;
    private global::Android.App.Result[] smsPartStatusResults;

    internal SendSmsProcessor(Context context, long messageId, long? contactId, string contactResource)
        : base(context, messageId, contactId, contactResource)
    {
        // Subscribed before any send so no status broadcast can be missed; Dispose must
        // unsubscribe because the event is static.
        smsStatusSignal = new CountdownEvent(0);
        SendSmsStatusBroadcastReceiver.OnSendSmsStatusReceived += OnSendSmsStatusReceived;
    }

    internal void Process()
    {
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Sending SMS for Message with ID {MessageId} and Resource \"{ContactResource}\".", "Logs.txt");

        Message message = Repository.GetMessage(MessageId)!;
        // Checks run before sending in this order; each failure notifies the user and ends the
        // work without retry.
        if (message == null)
        {
            throw new PermanentFailException("Message no longer exists");
        }

        // Throws if the recipient is missing or duplicated for this contact ID and resource.
        Message.SmsRecipient recipient = message.SmsRecipients.Single(r => r.Contact.ContactId == ContactId && r.Contact.Resource == ContactResource);

        if (!HasSendSmsPermission())
        {
            ShowSendSmsPermissionNeededNotification();
            throw new PermanentFailException("Missing Send SMS permission");
        }

        // The configured outgoing subscription takes precedence; otherwise reply on the
        // subscription the message arrived on.
        int? subscriptionId = Repository.GetConfiguration(message.ConfigurationId)!.OutgoingSubscriptionId ?? message.IncomingSubscriptionId;
        if (Miscellaneous.IsDisableOnNetworkRoamingPreferenceEnabled(Context) && Miscellaneous.IsNetworkRoaming(Context, subscriptionId))
        {
            ShowDisabledOnRoamingNotification();
            throw new PermanentFailException($"Configured to disable on roaming and subscription ID \"{subscriptionId}\" is roaming");
        }

        SmsManager? smsManager = Miscellaneous.GetSmsManagerForSubscriptionId(Context, subscriptionId);
        if (smsManager == null)
        {
            ShowInactiveSubscriptionNotification();
            throw new PermanentFailException($"Subscription ID \"{subscriptionId}\" is inactive");
        }

        if (!IsForwardingQuotaAllowed())
        {
            ShowForwardingQuotaDepletedNotification();
            throw new PermanentFailException("Insufficient quota");
        }

        bool isSmsSent;
        // Parts already stamped with SentAt are skipped on retry, so only the failed ones are
        // resent.
        bool areAllPartsToBeSent = recipient.Parts.All(p => p.SentAt == null);
        try
        {
            // If we need to send all parts, use the multipart SMS API. Otherwise, we need
            // to send one part at a time since only some of the parts are yet to be sent.
            if (areAllPartsToBeSent)
            {
                isSmsSent = Process(smsManager, message, recipient);
            }
            else
            {
                isSmsSent = true;
                foreach (Message.SmsRecipient.Part part in recipient.Parts)
                {
                    if (part.SentAt == null)
                    {
                        if (!Process(smsManager, message, recipient, part))
                        {
                            isSmsSent = false;
                        }
                    }
                }
            }
        }
        catch (SecurityException e)
        {
            ShowReadPhoneStatePermissionNeededNotification();
            throw new PermanentFailException("Bad phone implementation requires Read Phone State permission to send SMS", e);
        }

        if (!isSmsSent)
        {
            throw new RetriableFailException("Unknown error sending SMS");
        }

        // Quota is charged once per recipient, only after every part succeeded.
        Repository.IncreaseForwardingQuota(-1);
    }

    private bool Process(SmsManager smsManager, Message message, Message.SmsRecipient recipient)
    {
        // The count starts at 1 so callbacks arriving before AddCount cannot reach zero early; the
        // final Signal removes that guard.
        lock (smsStatusSignal)
        {
            smsStatusSignal.Reset(1);
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Sending multipart SMS to resource \"" + recipient.Contact.Resource + "\".", "Logs.txt");
            int partsCount = Send(smsManager, message, recipient);
            // Sized from the divided message, so a status partIndex must be below the number of
            // parts returned.
            smsPartStatusResults = new global::Android.App.Result[partsCount];
            smsStatusSignal.AddCount(partsCount);
            smsStatusSignal.Signal();
        }

        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Waiting for status of all parts.", "Logs.txt");
        smsStatusSignal.Wait();
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Status of all parts received.", "Logs.txt");

        return OnResult(message, recipient);
    }

    private bool OnResult(Message message, Message.SmsRecipient recipient)
    {
        bool isSent = true;
        for (int partIndex = 0; partIndex < smsPartStatusResults.Length; partIndex++)
        {
            // Assumes the stored parts have indexes 0 to count-1 matching the platform division.
            Message.SmsRecipient.Part part = recipient.Parts.Single(p => p.PartIndex == partIndex);
            if (!OnResult(message, recipient, part))
            {
                isSent = false;
            }
        }

        return isSent;
    }

    private bool Process(SmsManager smsManager, Message message, Message.SmsRecipient recipient, Message.SmsRecipient.Part part)
    {
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Sending SMS for Message with ID {message.Id}, Resource \"{recipient.Contact.Resource}\", and Part Index {part.PartIndex}.", "Logs.txt");
        lock (smsStatusSignal)
        {
            smsStatusSignal.Reset(1);
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Sending single part SMS to resource \"" + recipient.Contact.Resource + "\".", "Logs.txt");
            Send(smsManager, message, recipient, part);
            // Sized for all parts so the callback can index by the part's stored PartIndex.
            smsPartStatusResults = new global::Android.App.Result[recipient.Parts.Length];
            smsStatusSignal.AddCount();
            smsStatusSignal.Signal();
        }

        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Waiting for status of single part.", "Logs.txt");
        smsStatusSignal.Wait();
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, "Status of single part received.", "Logs.txt");

        return OnResult(message, recipient, part);
    }

    private bool OnResult(Message message, Message.SmsRecipient recipient, Message.SmsRecipient.Part part)
    {
        // Any result other than Ok, including an unset default slot, counts as failed.
        bool isSent = smsPartStatusResults[part.PartIndex] == global::Android.App.Result.Ok;
        if (isSent)
        {
            OnSuccess(message, recipient, part);
        }
        else
        {
            OnFail(message, recipient, part);
        }
        return isSent;
    }

    private void OnSuccess(Message message, Message.SmsRecipient recipient, Message.SmsRecipient.Part part)
    {
        part.SentAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        var contactId = recipient.Contact.ContactId;
        var contactResource = recipient.Contact.Resource;
        var partIndex = part.PartIndex;
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"SMS for Message with ID {message.Id}, Resource \"{contactResource}\", and Part Index {partIndex} succeded. Setting as Done.", "Logs.txt");
        // Persisting SentAt is what lets a retry skip this part.
        Repository.SaveMessageSmsRecipientPart(message, contactId!, contactResource!, partIndex);
    }

    private void OnFail(Message message, Message.SmsRecipient recipient, Message.SmsRecipient.Part part)
    {
        var contactResource = recipient.Contact.Resource;
        var partIndex = part.PartIndex;
        LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Warning, $"SMS for Message with ID {message.Id}, Resource \"{contactResource}\", and Part Index {partIndex} failed.", "Logs.txt");
    }

    private int Send(SmsManager smsManager, Message message, Message.SmsRecipient recipient)
    {
        IList<string> dividedMessage = smsManager.DivideMessage(message.Content);
        return SendMultipartMessage(smsManager, dividedMessage, message.Id!.Value, recipient);
    }

    private int SendMultipartMessage(SmsManager smsManager, IList<string> dividedMessage, long messageId, Message.SmsRecipient recipient)
    {
        long? contactId = recipient.Contact.ContactId;
        string? contactResource = recipient.Contact.Resource;
        // One sent intent per stored part, in index order, to match the order of divided message
        // parts.
        IOrderedEnumerable<Message.SmsRecipient.Part> parts = recipient.Parts.OrderBy(p => p.PartIndex);
        List<PendingIntent?> sentIntents = new List<PendingIntent?>();
        foreach (Message.SmsRecipient.Part part in parts)
        {
            int partIndex = part.PartIndex;
            PendingIntent? sentIntent = CreateMessageStatusPendingIntent(messageId, contactId, contactResource!, partIndex);
            sentIntents.Add(sentIntent);
        }

        smsManager.SendMultipartTextMessage(contactResource, null, dividedMessage, sentIntents, null);
        // The returned count, not the stored parts count, decides how many statuses are awaited.
        return dividedMessage.Count;
    }

    private void Send(SmsManager smsManager, Message message, Message.SmsRecipient recipient, Message.SmsRecipient.Part part)
    {
        (long messageId, long? contactId, string contactResource) = (message.Id!.Value, recipient.Contact.ContactId, recipient.Contact.Resource!);
        int partIndex = part.PartIndex;
        // Re-divides the content each time; this relies on DivideMessage giving the same split as
        // the first attempt.
        string text = smsManager.DivideMessage(message.Content)[partIndex];
        PendingIntent? sentIntent = CreateMessageStatusPendingIntent(messageId, contactId, contactResource, partIndex);
        smsManager.SendTextMessage(contactResource, null, text, sentIntent, null);
    }

    private PendingIntent? CreateMessageStatusPendingIntent(long messageId, long? contactId, string contactResource, int partIndex)
    {
        Intent intent = new Intent(Context, typeof(SendSmsStatusBroadcastReceiver));
        // The data URI carries the identifiers and makes each part's intent distinct, so
        // PendingIntent does not reuse one for another part.
        global::Android.Net.Uri uri = new global::Android.Net.Uri.Builder()
            .AppendQueryParameter("messageId", messageId.ToString())
            .AppendQueryParameter("contactId", contactId?.ToString() ?? string.Empty)
            .AppendQueryParameter("contactResource", contactResource)
            .AppendQueryParameter("partIndex", partIndex.ToString())
            .Build()!;

        intent.SetData(uri);
        // Immutable, because the intent's data must reach the receiver unchanged.
        return PendingIntent.GetBroadcast(Context, 0, intent, PendingIntentFlags.Immutable);
    }

    private void OnSendSmsStatusReceived(global::Android.App.Result result, long messageId, long? contactId, string contactResource, int partIndex)
    {
        // Statuses for other messages or recipients are ignored, since the event is shared.
        if (MessageId == messageId && ContactId == contactId && ContactResource == contactResource)
        {
            lock (smsStatusSignal)
            {
                smsPartStatusResults[partIndex] = result;
                smsStatusSignal.Signal();
            }
        }
    }

    private bool HasSendSmsPermission()
    {
        return ContextCompat.CheckSelfPermission(Context, global::Android.Manifest.Permission.SendSms) == Permission.Granted;
    }

    private void ShowSendSmsPermissionNeededNotification()
    {
        NotificationsManager notifications = new NotificationsManager(Context);
        notifications.ShowSendSmsPermissionNeededNotification();
    }

    private void ShowReadPhoneStatePermissionNeededNotification()
    {
        NotificationsManager notifications = new NotificationsManager(Context);
        notifications.ShowReadPhoneStatePermissionNeededNotification();
    }

    public void Dispose()
    {
        SendSmsStatusBroadcastReceiver.OnSendSmsStatusReceived -= OnSendSmsStatusReceived;
        smsStatusSignal.Dispose();
    }
}
