using Android.Content;
using Android.Telephony;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using Taltedex.Hut.Verification;
using Com.Google.Mms.Pdu;
using System;
using System.Collections.Generic;
using System.Linq;
using static Taltedex.Android.Core.Storage.Configuration;
using static Taltedex.Android.Core.Support.LogsContentProvider;
using static Taltedex.Android.Core.Messaging.IgnoredMessageCause;

namespace Taltedex.Android.Core.Messaging;

/// <summary>
/// Turns an MMS notification into stored forwardable messages; returns an empty array when no
/// active configuration could forward it.
/// </summary>
sealed class IncomingMmsProcessor(Context context) : IncomingMessageProcessor(context)
{
    const string DefaultFileNameFormat = "file_{0}";

    /// <summary>
    /// A cheap pre-check runs on the notification alone so the MMS is downloaded only when at least
    /// one configuration might forward it.
    /// </summary>
    internal Message[] Process(IncomingMmsEvent incomingMmsEvent)
    {
        InsertLog(Context, LogType.Information, "Processing incoming MMS.", LogsFileName);

        var pduData = incomingMmsEvent.PduData;
        var parser = new PduParser(pduData);
        var pdu = parser.Parse();
        // Any PDU other than a notification, or one without a usable content location, can never
        // be downloaded, so these cases fail permanently instead of being retried.
        if (pdu is not NotificationInd notificationPdu)
        {
            throw new PermanentFailException("PDU is not of Notification type");
        }

        var contentLocationBytes = notificationPdu.GetContentLocation();
        if (contentLocationBytes is null)
        {
            throw new PermanentFailException("PDU has no Content Location informartion");
        }
        var contentLocation = new EncodedStringValue(contentLocationBytes).String;
        if (string.IsNullOrWhiteSpace(contentLocation))
        {
            throw new PermanentFailException("PDU Content Location information is empty");
        }
        InsertLog(Context, LogType.Information, $"PDU Content Location: {contentLocation}", LogsFileName);

        // The notification may carry no sender; an empty string still goes through the sender
        // test, while the downloaded PDU must have one.
        var sender = notificationPdu.From?.String ?? string.Empty;
        InsertLog(Context, LogType.Information, $"PDU Sender: {sender}", LogsFileName);

        var incomingSubscriptionId = incomingMmsEvent.IncomingSubscriptionId;
        var receivedAt = incomingMmsEvent.ReceivedAt;

        var hasMatching = false;
        // This query is deferred, so it runs again when passed to the second Process call and sees
        // the configurations current at that time.
        var matchingConfigurations = Repository.GetConfigurations()
                                               .Where(c => c.IsActive);
        // Only the first configuration that passes is needed here; content rules are left for the
        // full test after download.
        foreach (var configuration in matchingConfigurations)
        {
            InsertLog(Context, LogType.Information, $"Preliminarily testing configuration \"{configuration.Name}\" against PDU.", LogsFileName);

            if (!configuration.Targets.HasFlag(Target.Mms))
            {
                InsertLog(Context, LogType.Information, "Configuration has MMS target flag disabled. Skipping.", LogsFileName);
                continue;
            }
            if (!IsConfigurationTargetingIncomingSubscription(configuration, incomingSubscriptionId))
            {
                InsertLog(Context, LogType.Information, "Configuration does not target incoming subscription ID. Skipping.", LogsFileName);
                continue;
            }
            if (!IsConfigurationTargetingAtTime(configuration, receivedAt))
            {
                InsertLog(Context, LogType.Information, "Message received outside of configuration target time. Skipping.", LogsFileName);
                continue;
            }
            if (!IsConfigurationTargetingSender(configuration, sender))
            {
                InsertLog(Context, LogType.Information, "Configuration does not target sender. Skipping.", LogsFileName);
                continue;
            }
            var contact = new Contact { Resource = sender };
            var recipients = FlattenToContacts(configuration, contact);
            if (recipients.Length is 0)
            {
                InsertLog(Context, LogType.Information, "Configuration does not forward to any recipients. Skipping.", LogsFileName);
                continue;
            }
            InsertLog(Context, LogType.Information, "Configuration passed preliminary test.", LogsFileName);
            hasMatching = true;
            break;
        }
        if (!hasMatching)
        {
            return [];
        }

        // Expiry is in seconds and receivedAt in milliseconds. Only an expiry between receipt and
        // now counts as expired, so an expiry of 0 or one earlier than receipt never fails here.
        var expiryMillis = DateTimeOffset.FromUnixTimeSeconds(notificationPdu.Expiry).ToUnixTimeMilliseconds();
        var now = DateTimeOffset.Now;
        var nowMillis = now.ToUnixTimeMilliseconds();
        if (expiryMillis >= receivedAt && expiryMillis < nowMillis)
        {
            throw new PermanentFailException("MMS expired");
        }

        // A fresh random name per arrival keeps concurrent downloads from writing to the same
        // file.
        var filePath = @$"{Guid.NewGuid()}.pdu";

        var downloadProcessor = new DownloadMmsProcessor(Context, incomingSubscriptionId, sender, contentLocation, filePath, receivedAt);
        RetrieveConf retrievePdu;
        // The processor is disposed even when the download throws.
        using (downloadProcessor)
        {
            retrievePdu = downloadProcessor.Process();
        }

        return Process(matchingConfigurations, incomingSubscriptionId, retrievePdu, receivedAt);
    }

    /// <summary>
    /// Full test of the downloaded MMS against every configuration; each match yields one message,
    /// and all are saved before returning.
    /// </summary>
    Message[] Process(IEnumerable<Configuration> configurations, int? incomingSubscriptionId, RetrieveConf pdu, long receivedAt)
    {
        InsertLog(Context, LogType.Information, "Processing Downloaded MMS PDU.", LogsFileName);

        var sender = pdu.From?.String;
        if (string.IsNullOrWhiteSpace(sender))
        {
            throw new PermanentFailException("PDU Sender is empty");
        }
        var body = pdu.Body;
        if (body is null)
        {
            throw new PermanentFailException("PDU Body is empty");
        }
        var partsCount = body.PartsNum;
        if (partsCount <= 0)
        {
            throw new PermanentFailException("PDU Body Parts empty");
        }

        var contentBuilder = new System.Text.StringBuilder();
        var attachmentData = new Dictionary<Message.Attachment, byte[]>();

        // Text parts are joined line by line into one body, and every other part becomes an
        // attachment. Parts with no data or content type are skipped rather than failing the whole
        // MMS.
        for (var i = 0; i < partsCount; i++)
        {
            InsertLog(Context, LogType.Information, $"Processing PDU Body Part at index {i}.", LogsFileName);
            var part = body.GetPart(i);
            if (part is null)
            {
                InsertLog(Context, LogType.Warning, "PDU Body has no part at index. Skipping.", LogsFileName);
                continue;
            }
            var partData = part.GetData();
            if (partData is null)
            {
                InsertLog(Context, LogType.Warning, "PDU Body Part has no data. Skipping.", LogsFileName);
                continue;
            }
            var partContentTypeBytes = part.GetContentType();
            if (partContentTypeBytes is null)
            {
                InsertLog(Context, LogType.Warning, "PDU Body Part has no Content Type. Skipping.", LogsFileName);
                continue;
            }
            var partContentType = new EncodedStringValue(partContentTypeBytes).String;
            if (string.Equals("text/plain", partContentType, StringComparison.InvariantCultureIgnoreCase))
            {
                InsertLog(Context, LogType.Information, "PDU Body Part is of text content type.", LogsFileName);
                var text = new EncodedStringValue(partData).String;
                if (!string.IsNullOrEmpty(text))
                {
                    contentBuilder.AppendLine(text);
                }
            }
            else
            {
                InsertLog(Context, LogType.Information, "PDU Body Part is of binary content type.", LogsFileName);
                string? fileName = null;
                var fileNameBytes = part.GetFilename();
                if (fileNameBytes is not null)
                {
                    fileName = new EncodedStringValue(fileNameBytes).String;
                }
                // A part without a file name gets one from its index and type, e.g. index 2 with
                // image/png gives "file_2.png", and an unknown type gives "file_2.dat".
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    var baseFileName = string.Format(DefaultFileNameFormat, i);
                    var inferredFileType = ToFileExtension(partContentType);
                    if (inferredFileType is not null)
                    {
                        fileName = @$"{baseFileName}.{inferredFileType}";
                    }
                    else
                    {
                        fileName = @$"{baseFileName}.dat";
                    }
                }
                var attachment = new Message.Attachment
                {
                    ContentType = partContentType,
                    FileName = fileName,
                };
                // Keys are attachment objects, so two parts with the same name and type stay
                // separate entries.
                attachmentData[attachment] = partData;
            }
        }
        var content = contentBuilder.ToString();
        var attachments = attachmentData.Keys.ToArray();
        // An MMS with neither text nor attachments has nothing to forward.
        if (string.IsNullOrWhiteSpace(content) && attachments.Length is 0)
        {
            throw new PermanentFailException("PDU has no text content and no attachments");
        }

        InsertLog(Context, LogType.Information, $"Processing MMS from \"{sender}\" with content \"{content}\".", LogsFileName);

        var messages = new List<Message>();
        foreach (var configuration in configurations)
        {
            // Each configuration gets new storage names, and these are set before the test so the
            // message built from them points at the right files. The shared attachment objects are
            // overwritten on each pass, which is why ToStorageMessage copies them.
            foreach (var attachment in attachments)
            {
                attachment.Location = @$"{Guid.NewGuid()}.dat";
            }
            
            // have to repeat the test again because the test earlier was preliminary and
            // did not include the Content
            var (cause, message) = Process(configuration, incomingSubscriptionId, sender, content, receivedAt, attachments);
            if (message is not null)
            {
                // Files are written only for configurations that produced a message, so skipped
                // ones leave nothing behind.
                foreach (var attachment in attachments)
                {
                    var attachmentFileName = attachment.Location;
                    var attachmentFileData = attachmentData[attachment];
                    InsertLog(Context, LogType.Information, $"Saving attachment to \"{attachmentFileName}\".", LogsFileName);
                    AttachmentsContentProvider.WriteAttachmentFile(Context, attachmentFileName, attachmentFileData);
                }
                
                messages.Add(message);
            }
        }

        var messageArray = messages.ToArray();

        InsertLog(Context, LogType.Information, $"Saving {messageArray.Length} new messages.", LogsFileName);

        SaveNewMessages(messageArray);

        return messageArray;
    }

    /// <summary>
    /// Maps a content type to a file extension, ignoring case; unknown or null types give null.
    /// </summary>
    static string? ToFileExtension(string? contentType)
    {
        if ("image/jpeg".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "jpg"; }
        if ("image/jpg".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "jpg"; }
        if ("image/gif".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "gif"; }
        if ("image/png".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "png"; }
        if ("audio/aac".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "aac"; }
        if ("audio/mp3".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "mp3"; }
        if ("audio/mpeg3".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "mp3"; }
        if ("audio/mpg".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "mp3"; }
        if ("audio/mpeg".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "mp3"; }
        if ("audio/3gpp".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "3gp"; }
        if ("audio/ogg".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "ogg"; }
        if ("audio/wav".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "wav"; }
        if ("video/3gpp".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "3gp"; }
        if ("video/mpeg".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "mpg"; }
        if ("video/mpg".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "mpg"; }
        if ("video/mp4".Equals(contentType, StringComparison.InvariantCultureIgnoreCase)) { return "mp4"; }
        return null;
    }

    /// <summary>
    /// Runs every test, content included, and returns the first reason for skipping, or None with
    /// the built message.
    /// </summary>
    internal (IgnoredMessageCause, Message?) Process(Configuration configuration, int? incomingSubscriptionId, string sender, string content, long receivedAt, Message.Attachment[] attachments)
    {
        InsertLog(Context, LogType.Information, $"Processing downloaded MMS against configuration \"{configuration.Name}\".", LogsFileName);

        if (!configuration.Targets.HasFlag(Target.Mms))
        {
            InsertLog(Context, LogType.Information, "Configuration has MMS target flag disabled. Skiping.", LogsFileName);
            return (NoMmsTargeting, null);
        }

        if (!IsConfigurationTargetingIncomingSubscription(configuration, incomingSubscriptionId))
        {
            InsertLog(Context, LogType.Information, "Configuration does not target incoming subscription ID. Skipping.", LogsFileName);
            return (IncomingSubscriptionNotTargeted, null);
        }

        if (!IsConfigurationTargetingAtTime(configuration, receivedAt))
        {
            InsertLog(Context, LogType.Information, "MMS received outside of configuration target time. Skipping.", LogsFileName);
            return (BreakScheduleTargeting, null);
        }

        if (!IsConfigurationTargetingSender(configuration, sender))
        {
            InsertLog(Context, LogType.Information, "Configuration does not target sender. Skipping.", LogsFileName);
            return (SenderNotTargeted, null);
        }
        
        // A null result means the configuration's substring rules reject this content.
        var processedContent = ProcessDynamicStaticContent(configuration, content);
        if (processedContent is null)
        {
            InsertLog(Context, LogType.Information, "Configuration substring rules set to skip message for this content. Skipping.", LogsFileName);
            return (SubstringNotTargeting, null);
        }
        var messageBuilder = new System.Text.StringBuilder(processedContent);

        // The sender text is built from the processed content, which is what is sent, and goes in
        // front of the body.
        var appendedSenderInfo = ProcessAppendSenderInfo(configuration, sender, processedContent);
        if (appendedSenderInfo is not null)
        {
            messageBuilder.Insert(0, appendedSenderInfo);
        }

        var contact = new Contact();
        // The contact ID is optional; without the contacts permission the message is still
        // forwarded, and the user is notified.
        try
        {
            InsertLog(Context, LogType.Information, $"Retrieving contact ID for sender.", LogsFileName);
            contact.ContactId = Contacts.Miscellaneous.GetContactId(Context.ContentResolver!, sender);
        }
        catch (Contacts.ReadContactsUnauthorizedException)
        {
            InsertLog(Context, LogType.Warning, "Read Contact Permission not granted. Proceeding without contact ID.", LogsFileName);
            ShowReadContactsPermissionNeededNotification();
        }
        contact.Resource = sender;
        var recipients = FlattenToContacts(configuration, contact);
        if (recipients.Length is 0)
        {
            InsertLog(Context, LogType.Information, $"Configuration does not forward to any recipients. Skipping.", LogsFileName);
            return (NoTargetedRecipients, null);
        }

        var contentString = messageBuilder.ToString();
        // Assumes a stored configuration, which always has an Id.
        var message = ToStorageMessage(configuration.Id!.Value, incomingSubscriptionId, contact, recipients, contentString, receivedAt, attachments);
        return (None, message);
    }

    Message ToStorageMessage(long configurationId, int? incomingSubscriptionId, Contact receivedFrom, Contact[] sendTo, string content, long receivedAt, Message.Attachment[] attachments)
    {
        var message = base.ToStorageMessage(configurationId, incomingSubscriptionId, receivedFrom, sendTo, content, receivedAt);
        var replyAllCount = sendTo.Length;
        var mmsRecipients = new List<Message.MmsRecipient>();
        // Email recipients get no MMS recipient entry.
        for (var i = 0; i < replyAllCount; ++i)
        {
            var contact = sendTo[i];
            if (Contacts.Miscellaneous.IsEmail(contact.Resource))
            {
                continue;
            }
            var mmsRecipient = ProcessMmsRecipient(contact);
            mmsRecipients.Add(mmsRecipient);
        }
        var messageAttachments = new List<Message.Attachment>();
        foreach (var attachment in attachments)
        {
            // Copies keep each message's attachment list separate from the objects reused across
            // configurations.
            var messageAttachment = Clone(attachment);
            messageAttachments.Add(messageAttachment);
        }

        message.MmsRecipients = mmsRecipients.ToArray();
        message.Attachments = messageAttachments.ToArray();

        return message;
    }

    Message.MmsRecipient ProcessMmsRecipient(Contact contact) => new()
    {
        Contact = contact,
    };

    Message.Attachment Clone(Message.Attachment attachment) => new()
    {
        ContentType = attachment.ContentType,
        FileName = attachment.FileName,
        Location = attachment.Location,
    };
}
