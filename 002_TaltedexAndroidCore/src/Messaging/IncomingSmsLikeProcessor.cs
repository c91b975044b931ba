using Android.Content;
using Android.Telephony;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using static Taltedex.Android.Core.Storage.Configuration;
using static Taltedex.Android.Core.Support.LogsContentProvider;
using static Taltedex.Android.Core.Messaging.IgnoredMessageCause;

namespace Taltedex.Android.Core.Messaging;

abstract class IncomingSmsLikeProcessor(Context context) : IncomingMessageProcessor(context)
{
    /// <summary>
    /// Every SMS recipient gets the same part count, worked out once from the content.
    /// </summary>
    protected Message ToStorageMessage(Configuration configuration, int? incomingSubscriptionId, Contact receivedFrom, Contact[] sendTo, string content, long receivedAt)
    {
        var message = base.ToStorageMessage(configuration.Id!.Value, incomingSubscriptionId, receivedFrom, sendTo, content, receivedAt);
        var sendToCount = sendTo.Length;
        var smsRecipients = new List<Message.SmsRecipient>();
        int? numSmsParts = null;
        for (var i = 0; i < sendToCount; i++)
        {
            var contact = sendTo[i];
            if (Contacts.Miscellaneous.IsEmail(contact.Resource))
            {
                continue;
            }
            // The part count is computed lazily, so a message sent only to email addresses never
            // needs an active subscription.
            numSmsParts ??= GetNumSmsParts(configuration, incomingSubscriptionId, content);
            var smsRecipient = ProcessSmsRecipient(contact, numSmsParts.Value);
            smsRecipients.Add(smsRecipient);
        }
        message.SmsRecipients = smsRecipients.ToArray();

        return message;
    }

    int GetNumSmsParts(Configuration configuration, int? incomingSubscriptionId, string content)
    {
        // Sends from the configuration's outgoing subscription, falling back to the one the
        // message arrived on.
        var outgoingSubscriptionId = configuration.OutgoingSubscriptionId ?? incomingSubscriptionId;
        var smsManager = Miscellaneous.GetSmsManagerForSubscriptionId(Context, outgoingSubscriptionId);
        if (smsManager is null)
        {
            ShowInactiveSubscriptionNotification();
            InsertLog(Context, LogType.Warning, $"Subscription ID \"{outgoingSubscriptionId}\" is inactive. Could not divide SMS.", LogsFileName);
            // Splitting needs the SmsManager of an active subscription, so it throws instead of
            // guessing a count.
            throw new InactiveSubscriptionException();
        }

        var parts = smsManager.DivideMessage(content);
        return parts.ToArray().Length;
    }

    Message.SmsRecipient ProcessSmsRecipient(Contact contact, int numSmsParts)
    {
        // Part indexes run from 0 to numSmsParts - 1; for example, 3 parts give indexes 0, 1 and
        // 2.
        var parts = new Message.SmsRecipient.Part[numSmsParts];
        for (var i = 0; i < numSmsParts; i++)
        {
            parts[i] = new Message.SmsRecipient.Part { PartIndex = i };
        }
        return new()
        {
            Contact = contact,
            Parts = parts,
        };
    }

    protected void ShowReadPhoneStatePermissionNeededNotification()
    {
        var notificationsManager = new NotificationsManager(Context);
        notificationsManager.ShowReadPhoneStatePermissionNeededNotification();
    }

    internal class InactiveSubscriptionException : Exception;
}
