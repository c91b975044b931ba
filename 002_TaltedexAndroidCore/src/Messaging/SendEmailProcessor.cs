/*
 * Forwards one stored message to one e-mail recipient through the proxy e-mail client. The message
 * ID, contact ID and resource come from the base class. Process runs its checks in order: the
 * message is still stored, a proxy client exists, exactly one recipient matches, and forwarding
 * quota remains. The private Process overload then sends the e-mail and records success. Failures
 * surface as PermanentFailException or RetriableFailException, and SendEmailWorker turns these
 * into failed or retried work. Quota is decremented only after a send that returned true.
 */
using Android.Content;
using Google.Android.Material.Dialog;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using System;
using System.Linq;

namespace Taltedex.Android.Core.Messaging
{
    internal class SendEmailProcessor : SendMessageProcessor
    {
        /// <summary>
        /// Null when EmailClient.CreateInstance yields no client; Process treats that as no proxy
        /// e-mail account being set.
        /// </summary>
        private EmailClient emailClient;

        internal SendEmailProcessor(Context context, long messageId, long? contactId, string contactResource)
            : base(context, messageId, contactId, contactResource)
        {
            emailClient = EmailClient.CreateInstance(context, Repository);
        }

        internal void Process()
        {
            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"Sending E-mail for Message with ID {MessageId} and Resource \"{ContactResource}\".", "Logs.txt");

            Message? message = Repository.GetMessage(MessageId);
            if (message == null)
            {
                throw new PermanentFailException("Message no longer exists");
            }

            if (emailClient == null)
            {
                ShowNoProxyAccountErrorNotification();
                throw new PermanentFailException("No Proxy E-mail Account set");
            }

            // Single throws unless exactly one recipient matches both the contact ID and the
            // resource, so the pair must identify the recipient uniquely; a null ContactId matches
            // only recipients that have no contact ID.
            Message.EmailRecipient recipient = message.EmailRecipients.Single(r => r.Contact.ContactId == ContactId && r.Contact.Resource == ContactResource);

            // Checked before any network call, so a depleted quota ends the job without sending
            // and without retries.
            if (!IsForwardingQuotaAllowed())
            {
                ShowForwardingQuotaDepletedNotification();
                throw new PermanentFailException("Insufficient quota");
            }

            bool processResult;
            try
            {
                processResult = Process(message, recipient);
            }
            catch (UnauthorizedAccessException exc)
            {
                // An unauthorized reply means the stored proxy account can no longer be used, so
                // it is removed and the user is told to set one up; the job then fails permanently
                // instead of retrying with the same account.
                Repository.DeleteProxyEmailAccount();

                ShowNoProxyAccountErrorNotification();
                throw new PermanentFailException("Received Unauthorized HTTP result code from server", exc);
            }

            // False comes from the inner Process after an HTTP or aggregate exception was logged,
            // and is reported as retriable so WorkManager runs the job again.
            if (!processResult)
            { 
                throw new RetriableFailException("Unknown error sending e-mail");
            }

            // Reached only after a successful send, so each delivered e-mail consumes one unit of
            // quota.
            Repository.IncreaseForwardingQuota(-1);
        }

        /// <summary>
        /// Returns true once Send and OnSuccess both complete; HttpRequestException and
        /// AggregateException are logged and mapped to false, while any other exception, including
        /// UnauthorizedAccessException, passes up to the caller.
        /// </summary>
        private bool Process(Message message, Message.EmailRecipient recipient)
        {
            try
            {
                Send(message, recipient);

                OnSuccess(message, recipient);
                return true;
            }
            catch (System.Net.Http.HttpRequestException exc)
            {
                LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Error, $"Received HTTP Error: {exc.Message}", "Logs.txt");
            }
            catch (AggregateException exc)
            {
                LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Error, $"Received Aggregate Exception: {exc.Message}", "Logs.txt");
            }

            return false;
        }

        private void Send(Message message, Message.EmailRecipient recipient)
        {
            string toEmailAddress = recipient.Contact.Resource;

            Contact? sender = message.ReceivedFrom;
            string? subjectPhoneNumberOrEmailAddress;
            // A sender without a contact ID puts its raw resource, such as a phone number, into
            // the subject.
            if (!sender.ContactId.HasValue)
            {
                subjectPhoneNumberOrEmailAddress = sender.Resource;
            }
            else
            {
                try
                {
                    subjectPhoneNumberOrEmailAddress = Contacts.Miscellaneous.GetContactName(Context.ContentResolver!, sender.ContactId.Value);

                    // No name is stored for the contact, so the subject falls back to the
                    // resource.
                    if (subjectPhoneNumberOrEmailAddress == null)
                    {
                        subjectPhoneNumberOrEmailAddress = sender.Resource;
                    }
                }
                catch (Contacts.ReadContactsUnauthorizedException)
                {
                    // Without the read-contacts permission the subject still gets the resource and
                    // the user is prompted to grant the permission; sending continues.
                    subjectPhoneNumberOrEmailAddress = sender.Resource;

                    ShowReadContactsPermissionNeededNotification();
                }
            }

            string subject;
            // A blank sender gives the generic subject; otherwise the format string receives the
            // contact's name or the resource.
            if (string.IsNullOrWhiteSpace(subjectPhoneNumberOrEmailAddress))
            {
                subject = Context.GetString(Resource.String.ForwardEmailSubject)!;
            }
            else
            {
                subject = Context.GetString(Resource.String.ForwardEmailSubjectFormat, subjectPhoneNumberOrEmailAddress)!;
            }

            string body = message.Content!;

            emailClient.Send(toEmailAddress, subject, body, message.Attachments);
        }

        private void OnSuccess(Message message, Message.EmailRecipient recipient)
        {
            // The sent time is stored as UTC Unix milliseconds before the recipient is saved.
            recipient.SentAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            long? contactId = recipient.Contact.ContactId;
            string contactResource = recipient.Contact.Resource;

            LogsContentProvider.InsertLog(Context, LogsContentProvider.LogType.Information, $"E-mail for Message with ID {message.Id} and Resource \"{contactResource}\" succeded. Setting Recipient as Done.", "Logs.txt");

            // Persists the recipient's state, including SentAt, keyed by the message and the
            // recipient's contact ID and resource.
            Repository.SaveMessageEmailRecipient(message, contactId, contactResource);
        }

        private void ShowReadContactsPermissionNeededNotification()
        {
            var notificationsManager = new NotificationsManager(Context);
            notificationsManager.ShowReadContactsPermissionNeededNotification();
        }

        private void ShowNoProxyAccountErrorNotification()
        {
            var notificationsManager = new NotificationsManager(Context);
            notificationsManager.ShowNoProxyEmailAccountNotification();
        }
    }
}
