/*
 * Sends one stored message to one MMS recipient and waits for the platform's sent status before
 * returning. Process first checks the message and recipient, the send permission, the roaming
 * rule, an SmsManager for the chosen subscription, and quota. The private Process overload writes
 * an encoded send-request PDU to an upload file, shrinking JPEG and PNG parts to the carrier's
 * size limit. It hands the file's content URI to SmsManager and blocks on a CountdownEvent.
 * OnSendMmsStatusReceived, subscribed to the static SendMmsStatusBroadcastReceiver event, reports
 * the result for this message and recipient. Dispose must be called to drop that subscription.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using AndroidX.Core.Content;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using Java.Lang;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Exception = System.Exception;

namespace Taltedex.Android.Core.Messaging
{
    internal class SendMmsProcessor : SendMessageProcessor, IDisposable
    {
        /// <summary>
        /// Working state for one PDU part during size reduction: the part, the bytes it will
        /// receive, and the quality those bytes were encoded at, starting at 100.
        /// </summary>
        private class Compression
        {
            internal Com.Google.Mms.Pdu.PduPart Part { get; private set; }
            internal byte[] Data { get; set; }
            internal int Quality { get; set; }

            internal Compression(Com.Google.Mms.Pdu.PduPart part, byte[] data, int quality)
            {
                Part = part;
                Data = data;
                Quality = quality;
            }
        }

        /// <summary>
        /// Reaches zero when the status for this message and recipient arrives; the waiting sender
        /// and the status callback both lock on it.
        /// </summary>
        private CountdownEvent mmsStatusSignal;
        /// <summary>
        /// Written by OnSendMmsStatusReceived under the lock before it signals, and read by
        /// OnResult after the wait ends.
        /// </summary>
        private Result mmsStatusResult;

        internal SendMmsProcessor(Context context, long messageId, long? contactId, string contactResource)
            : base(context, messageId, contactId, contactResource)
        {
            mmsStatusSignal = new CountdownEvent(0);
            // The event is static, so every live processor sees every status broadcast and filters
            // by its own IDs; Dispose removes the handler.
            SendMmsStatusBroadcastReceiver.OnSendMmsStatusReceived += OnSendMmsStatusReceived;
        }

        internal void Process()
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Sending MMS for Message with ID {MessageId} and Resource \"{ContactResource}\".", "Logs.txt");

            Message? message = Repository.GetMessage(MessageId);
            if (message == null)
            {
                throw new PermanentFailException("Message no longer exists");
            }

            // Single throws unless exactly one MMS recipient matches both contact ID and resource.
            Message.MmsRecipient recipient = message.MmsRecipients.Single(r => r.Contact.ContactId == ContactId && r.Contact.Resource == ContactResource);

            if (!HasSendMmsPermission())
            {
                ShowSendMmsPermissionNeededNotification();
                throw new PermanentFailException("Missing Send MMS permission");
            }

            // The configuration's outgoing subscription wins; when it has none, the subscription
            // the message arrived on is reused. GetConfiguration must find a configuration for the
            // message.
            int? chosenSubscriptionId = (Repository.GetConfiguration(message.ConfigurationId)!.OutgoingSubscriptionId ?? message.IncomingSubscriptionId);
            // Sending is refused only when the user enabled the roaming preference and that
            // subscription is roaming.
            if (Miscellaneous.IsDisableOnNetworkRoamingPreferenceEnabled(Context) && Miscellaneous.IsNetworkRoaming(Context, chosenSubscriptionId))
            {
                ShowDisabledOnRoamingNotification();
                throw new PermanentFailException($"Configured to disable on roaming and subscription ID \"{chosenSubscriptionId}\" is roaming");
            }

            global::Android.Telephony.SmsManager? smsManager = Miscellaneous.GetSmsManagerForSubscriptionId(Context, chosenSubscriptionId);
            // A missing SmsManager for the subscription is treated as an inactive subscription and
            // ends the job.
            if (smsManager == null)
            {
                ShowInactiveSubscriptionNotification();
                throw new PermanentFailException($"Subscription ID \"{chosenSubscriptionId}\" is inactive");
            }

            // Checked after the device checks and before any PDU file is written.
            if (!IsForwardingQuotaAllowed())
            {
                ShowForwardingQuotaDepletedNotification();
                throw new PermanentFailException("Insufficient quota");
            }

            bool processResult;
            try
            {
                processResult = Process(smsManager, message, recipient);
            }
            catch (SecurityException exc)
            {
                ShowReadPhoneStatePermissionNeededNotification();
                throw new PermanentFailException("Bad phone implementation requires Read Phone State permission to send MMS", exc);
            }

            // A status other than OK is reported as retriable.
            if (!processResult)
            {
                throw new RetriableFailException("Unknown error sending MMS");
            }

            // Only a send whose status was OK reaches this point and uses one unit of quota.
            Repository.IncreaseForwardingQuota(-1);
        }

        private bool Process(global::Android.Telephony.SmsManager smsManager, Message message, Message.MmsRecipient recipient)
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Saving Send Request PDU file.", "Logs.txt");
            // Created before the try so the finally block always has a name to delete, whether the
            // send succeeds, fails or throws.
            string pduFileName = SaveSendRequestPduFile(smsManager, message, recipient);
            try
            {
                // Holding the lock across Send keeps OnSendMmsStatusReceived, which takes the same
                // lock, from signalling until the count has been set to one for this send.
                lock (mmsStatusSignal)
                {
                    // Reset(1) rearms the event for a single expected status.
                    mmsStatusSignal.Reset(1);
                    LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Sending MMS to resource \"{recipient.Contact.Resource}\".", "Logs.txt");
                    Send(smsManager, message, recipient, pduFileName);
                    // AddCount followed by Signal leaves the count at one; both happen under the
                    // lock, before any status can be applied.
                    mmsStatusSignal.AddCount();
                    mmsStatusSignal.Signal();
                }
                LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Waiting for Send MMS Status result.", "Logs.txt");
                // Blocks the worker thread until the matching status callback brings the count to
                // zero; there is no timeout.
                mmsStatusSignal.Wait();
                LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"MMS Status received.", "Logs.txt");
                return OnResult(message, recipient);
            }
            finally
            {
                LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Deleting Send Request PDU file.", "Logs.txt");
                // Removes the upload file in every case, after a status arrived or the send threw.
                MmsUploadContentProvider.DeleteMmsUploadFile(Context, pduFileName);
            }
        }

        /// <summary>
        /// Builds a SendReq addressed to the recipient's resource. It holds an optional text/plain
        /// part named content and one part per attachment. The body is shrunk and encoded, then
        /// written under a new GUID file name, which is returned.
        /// </summary>
        private string SaveSendRequestPduFile(global::Android.Telephony.SmsManager smsManager, Message message, Message.MmsRecipient recipient)
        {
            var sendRequest = new Com.Google.Mms.Pdu.SendReq();
            var toEncodedStringValue = new Com.Google.Mms.Pdu.EncodedStringValue(recipient.Contact.Resource);
            sendRequest.AddTo(toEncodedStringValue);

            var body = new Com.Google.Mms.Pdu.PduBody();
            // Blank content adds no text part, so a message with only attachments yields a body of
            // just those parts.
            if (!string.IsNullOrWhiteSpace(message.Content))
            {
                var contentPduPart = new Com.Google.Mms.Pdu.PduPart();
                var textNameEncodedStringValue = new Com.Google.Mms.Pdu.EncodedStringValue("content");
                contentPduPart.SetName(textNameEncodedStringValue.GetTextString());
                var contentTypeEncodedStringValue = new Com.Google.Mms.Pdu.EncodedStringValue("text/plain");
                contentPduPart.SetContentType(contentTypeEncodedStringValue.GetTextString());
                var contentEncodedStringValue = new Com.Google.Mms.Pdu.EncodedStringValue(message.Content!);
                contentPduPart.SetData(contentEncodedStringValue.GetTextString());
                body.AddPart(contentPduPart!);
            }
            foreach (Message.Attachment attachment in message.Attachments)
            {
                var attachmentPduPart = new Com.Google.Mms.Pdu.PduPart();
                var attachmentFileNameEncodedStringValue = new Com.Google.Mms.Pdu.EncodedStringValue(attachment.FileName!);
                attachmentPduPart.SetFilename(attachmentFileNameEncodedStringValue.GetTextString());
                var attachmentContentTypeEncodedStringValue = new Com.Google.Mms.Pdu.EncodedStringValue(attachment.ContentType!);
                attachmentPduPart.SetContentType(attachmentContentTypeEncodedStringValue.GetTextString());
                // The whole attachment is read into memory, since the part is given its bytes
                // directly.
                byte[] attachmentData = AttachmentsContentProvider.ReadAttachmentFile(Context, attachment.Location!)!;
                attachmentPduPart.SetData(attachmentData);
                body.AddPart(attachmentPduPart);
            }

            // Runs before the body is attached and encoded, so the PDU carries the shrunk data.
            Compress(smsManager, body);

            sendRequest.Body = body;

            byte[] sendRequestPduData = new Com.Google.Mms.Pdu.PduComposer(sendRequest).Make()!;
            string fileName = Guid.NewGuid().ToString() + ".pdu";
            MmsUploadContentProvider.WriteMmsUploadFile(Context, fileName, sendRequestPduData);
            return fileName;
        }

        private void Compress(global::Android.Telephony.SmsManager smsManager, Com.Google.Mms.Pdu.PduBody body)
        {
            // A limit of 0 from the carrier config skips size reduction entirely.
            int maxMmsSize = smsManager.CarrierConfigValues!.GetInt("maxMessageSize");
            if (maxMmsSize == 0)
            {
                return;
            }

            int size = body.PartsNum;
            var compressions = new Compression[size];
            for (int i = 0; i < size; i++)
            {
                Com.Google.Mms.Pdu.PduPart part = body.GetPart(i)!;
                byte[] data = part.GetData()!;

                // Every part begins at quality 100 with its original bytes.
                var compression = new Compression(part, data, 100);

                compressions[i] = compression;
            }

            // Each pass walks the parts in body order and re-encodes each JPEG or PNG at five
            // points lower quality until the running total drops below the limit. Re-encoding
            // always starts from the part's original bytes, since part data is replaced only after
            // the loop. The loop stops after a pass that leaves the total unchanged. Example:
            // limit 300000, a 1000-byte text part and a 500000-byte JPEG; the text part is
            // skipped, the JPEG goes to 95, then 90, 85 and so on.
            int mmsSize;
            do
            {
                mmsSize = compressions.Sum(c => c.Data.Length);
                int newMmsSize = mmsSize;

                foreach (Compression compression in compressions)
                {
                    // Checked before each part, so later parts are left alone once earlier ones
                    // bring the total under the limit.
                    if (newMmsSize < maxMmsSize)
                    {
                        break;
                    }

                    Com.Google.Mms.Pdu.PduPart part = compression.Part;
                    string? contentType = ExtractContentType(part);
                    byte[] data = part.GetData()!;
                    int quality = compression.Quality - 5;
                    // A part already encoded at quality 0 cannot go lower and is skipped.
                    if (quality < 0)
                    {
                        continue;
                    }

                    byte[]? compressedData = null;
                    if (string.Equals(contentType, "image/jpg", StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(contentType, "image/jpeg", StringComparison.InvariantCultureIgnoreCase))
                    {
                        compressedData = CompressJpg(data, quality);
                    }
                    else if (string.Equals(contentType, "image/png", StringComparison.InvariantCultureIgnoreCase))
                    {
                        compressedData = CompressPng(data, quality);
                    }

                    // Parts of other types and failed encodings keep their bytes and quality, so
                    // they never change the total.
                    if (compressedData != null)
                    {
                        compression.Data = compressedData;
                        compression.Quality = quality;

                        newMmsSize = compressions.Sum(c => c.Data.Length);
                    }
                }
            } while (mmsSize != compressions.Sum(c => c.Data.Length));

            // Writes the chosen bytes back into the PDU parts once the loop has settled.
            foreach (Compression compression in compressions)
            {
                compression.Part.SetData(compression.Data);
            }
        }

        private string ExtractContentType(Com.Google.Mms.Pdu.PduPart part)
        {
            // Turns the part's raw content-type bytes into a string so it can be compared with the
            // image types.
            return new Com.Google.Mms.Pdu.EncodedStringValue(part.GetContentType()).String!;
        }
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'Bitmap.Compress(CompressFormat!, int, Stream!)' is unsupported on: 'android' 31.0 and later
        /// <summary>
        /// Decodes the bytes to a bitmap and re-encodes them as JPEG at the given quality; returns
        /// null when encoding reports failure.
        /// </summary>
        private byte[]? CompressJpg(byte[] data, int toQuality)
        {
            using Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length)!;
            using (var stream = new MemoryStream())
            {
                if (!bitmap.Compress(Bitmap.CompressFormat.Jpeg!, toQuality, stream))
                {
                    return null;
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Same as CompressJpg but re-encodes as PNG.
        /// </summary>
        private byte[]? CompressPng(byte[] data, int toQuality)
        {
            using Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length)!;
            using (var stream = new MemoryStream())
            {
                if (!bitmap.Compress(Bitmap.CompressFormat.Png!, toQuality, stream))
                {
                    return null;
                }

                return stream.ToArray();
            }
        }

        private void Send(global::Android.Telephony.SmsManager smsManager, Message message, Message.MmsRecipient recipient, string pduFileName)
        {
            // The URI path is the upload file name written by SaveSendRequestPduFile.
            global::Android.Net.Uri pduContentUri = global::Android.Net.Uri.Parse($"content://net.ixledex.taltedex.mmsUploads/{pduFileName}")!;

            long messageId = message.Id!.Value;
            long? contactId = recipient.Contact.ContactId;
            string contactResource = recipient.Contact.Resource;
            PendingIntent? sentPendingIntent = CreateMessageStatusPendingIntent(messageId, contactId, contactResource);

            // The sent PendingIntent is how the status reaches SendMmsStatusBroadcastReceiver and,
            // through its event, this processor.
            smsManager.SendMultimediaMessage(Context, pduContentUri, null!, null!, sentPendingIntent);
        }

        /// <summary>
        /// Puts the message ID, contact ID and resource into the intent's data URI under the keys
        /// SendMessageStatusBroadcastReceiver parses. A null contact ID is written as empty text,
        /// which the receiver reads back as null. Because the data URI differs per recipient,
        /// intents for different recipients stay distinct despite request code 0.
        /// </summary>
        private PendingIntent? CreateMessageStatusPendingIntent(long messageId, long? contactId, string? resource)
        {
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'PendingIntent.GetBroadcast(Context!, int, Intent, PendingIntentFlags)' is unsupported on: 'android' 31.0 and later
            var sendMmsStatusIntent = new Intent(Context, typeof(SendMmsStatusBroadcastReceiver));
            var uriBuilder = new global::Android.Net.Uri.Builder();
            uriBuilder.AppendQueryParameter(SendMmsStatusBroadcastReceiver.MessageIdData, messageId.ToString());
            uriBuilder.AppendQueryParameter(SendMmsStatusBroadcastReceiver.ContactIdData, contactId?.ToString() ?? string.Empty);
            uriBuilder.AppendQueryParameter(SendMmsStatusBroadcastReceiver.ContactResourceData, resource);
            global::Android.Net.Uri uri = uriBuilder.Build()!;
            sendMmsStatusIntent.SetData(uri);
            return PendingIntent.GetBroadcast(Context, 0, sendMmsStatusIntent, PendingIntentFlags.Immutable);
#pragma warning restore CA1416 // This call site is reachable on all platforms
        }

        /// <summary>
        /// Success stores the sent time, while failure only logs. The return value decides whether
        /// Process reports a retriable failure.
        /// </summary>
        private bool OnResult(Message message, Message.MmsRecipient recipient)
        {
            // Whenever a message is just sent, the response code is always -1 (Activity.RESULT_OK).
            bool isSuccess = mmsStatusResult == Result.Ok;
            if (isSuccess)
            {
                OnSuccess(message, recipient);

                return isSuccess;
            }

            OnFail(message, recipient);

            return isSuccess;
        }

        private void OnSuccess(Message message, Message.MmsRecipient recipient)
        {
            recipient.SentAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            long? contactId = recipient.Contact.ContactId;
            string contactResource = recipient.Contact.Resource;

            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"MMS for Message with ID {message.Id} and Resource \"{contactResource}\" succeded. Setting Recipient as Done.", "Logs.txt");

            Repository.SaveMessageMmsRecipient(message, contactId, contactResource);
        }

        private void OnFail(Message message, Message.MmsRecipient recipient)
        {
            string contactResource = recipient.Contact.Resource;

            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Warning, $"MMS for Message with ID {message.Id} and Resource \"{contactResource}\" failed.", "Logs.txt");
        }

        /// <summary>
        /// Runs for every MMS status broadcast; only the status whose message ID, contact ID and
        /// resource all equal this processor's stores the result and releases the waiting sender.
        /// </summary>
        private void OnSendMmsStatusReceived(Result result, long messageId, long? contactId, string? contactResource)
        {
            if (MessageId == messageId
                && ContactId == contactId && ContactResource == contactResource)
            {
                lock (mmsStatusSignal)
                {
                    mmsStatusResult = result;
                    mmsStatusSignal.Signal();
                }
            }
        }

        private bool HasSendMmsPermission()
        {
            // MMS sending is gated on the SendSms permission.
            return ContextCompat.CheckSelfPermission(Context, global::Android.Manifest.Permission.SendSms) == Permission.Granted;
        }

        private void ShowSendMmsPermissionNeededNotification()
        {
            var notificationsManager = new NotificationsManager(Context);
            notificationsManager.ShowSendMmsPermissionNeededNotification();
        }

        private void ShowReadPhoneStatePermissionNeededNotification()
        {
            var notificationsManager = new NotificationsManager(Context);
            notificationsManager.ShowReadPhoneStatePermissionNeededNotification();
        }

        /// <summary>
        /// Removes the static event handler so a finished processor stops receiving statuses, then
        /// disposes the event.
        /// </summary>
        public void Dispose()
        {
            SendMmsStatusBroadcastReceiver.OnSendMmsStatusReceived -= OnSendMmsStatusReceived;
            mmsStatusSignal.Dispose();
        }
    }
}
