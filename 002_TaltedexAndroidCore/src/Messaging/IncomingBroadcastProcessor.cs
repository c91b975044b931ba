/*
 * Decides whether a forwarding configuration applies to an incoming broadcast, then builds and
 * stores the resulting messages for subclasses that handle specific broadcast types. The targeting
 * checks cover the subscription, break schedules and sender. The flatten helpers turn configured
 * contacts and group ids into recipient lists without duplicates, and ProcessAppendSenderInfo
 * produces an optional sender suffix. ToStorageMessage builds a Message, and SaveNewMessages trims
 * stored history to MaxStorageMessages before saving new messages. The Repository is fetched once
 * in the constructor and used both for group lookups and for message storage.
 */
using Android.Content;
using Android.Telephony;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Contact = Taltedex.Android.Core.Storage.Contact;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using static Taltedex.Android.Core.Storage.Message;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Messaging
{
    internal abstract class IncomingBroadcastProcessor : Processor
    {
        /// <summary>
        /// Upper bound on stored messages; SaveNewMessages keeps to it by deleting older messages
        /// before it inserts new ones.
        /// </summary>
        protected const int MaxStorageMessages = 1000;

        protected Repository Repository { get; private set; }

        protected IncomingBroadcastProcessor(Context context) : base(context)
        {
            Repository = Repository.GetInstance();
        }

        protected bool IsConfigurationTargetingIncomingSubscription(Configuration configuration, int? incomingSubscriptionId)
        {
            // An empty IncomingSubscriptionIds list matches every subscription, including an
            // unknown (null) one. Otherwise a null id never matches.
            var subscriptions = configuration.IncomingSubscriptionIds;
            if (subscriptions.Length == 0)
            {
                return true;
            }
            if (incomingSubscriptionId == null)
            {
                return false;
            }
            return subscriptions.Contains((int)incomingSubscriptionId);
        }

        /// <summary>
        /// Returns false only while time (Unix milliseconds) falls inside one of the
        /// configuration's break schedules.
        /// </summary>
        protected bool IsConfigurationTargetingAtTime(Configuration configuration, long time)
        {
            if (IsTimeInBreakSchedule(configuration.BreakSchedules, time))
            {
                return false;
            }
            return true;
        }

        protected bool IsConfigurationTargetingSender(Configuration configuration, string sender)
        {
            // The sender counts as listed if ResourcesEqual finds it among the From contacts or
            // From group members, or if any contact match pattern hits it.
            var isValid = FlattenFromContacts(configuration).Any(c => Contacts.Miscellaneous.ResourcesEqual(Context, c.Resource, sender)) ||
                IsAnyConfigurationContactMatchTargetingSender(configuration, sender);
            // ForwardFromEveryone decides what the list means. When true it is an exclusion list
            // and a listed sender is rejected. When false it is an allow list and an unlisted
            // sender is rejected. Example: ForwardFromEveryone false and a sender not listed gives
            // false.
            if ((isValid && configuration.ForwardFromEveryone == true) || (!isValid && configuration.ForwardFromEveryone == false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The pattern test uses the invariant culture and ignores case. Each contact match may
        /// combine the Start, Middle and End flags, and any one hit returns true.
        /// </summary>
        private bool IsAnyConfigurationContactMatchTargetingSender(Configuration configuration, string sender)
        {
            foreach (var contactMatch in configuration.ContactMatches)
            {
                if (contactMatch.MatchPositions.HasFlag(ContactMatch.Positions.Start) && sender.StartsWith(contactMatch.Match, ignoreCase: true, culture: CultureInfo.InvariantCulture))
                {
                    return true;
                }
                if (contactMatch.MatchPositions.HasFlag(ContactMatch.Positions.Middle))
                {
                    // Middle searches only the interior, leaving out the first and last character,
                    // so a sender of two characters or fewer never matches here. Example: for
                    // "ABCDE" the search covers "BCD" (start 1, count 3).
                    int contactLength = sender.Length;
                    if (contactLength > 2)
                    {
                        var matchString = contactMatch.Match;
                        int startIndex = 1;
                        int count = contactLength - 2;
                        if (sender.IndexOf(matchString, startIndex, count, StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            return true;
                        }
                    }
                }
                if (contactMatch.MatchPositions.HasFlag(ContactMatch.Positions.End) && sender.EndsWith(contactMatch.Match,  ignoreCase: true, culture: CultureInfo.InvariantCulture))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsTimeInBreakSchedule(BreakSchedule[] breakSchedules, long time)
        {
            var timeOffset = DateTimeOffset.FromUnixTimeMilliseconds(time);
            var localTime = timeOffset.ToLocalTime();
            // DayOfWeek is 0 for Sunday, so subtracting it and taking Date gives Sunday 00:00
            // local time of the week that contains time; every schedule is placed relative to that
            // Sunday.
            var start = localTime.AddDays(-(int)localTime.DayOfWeek).Date; // Beginning of current week local time.
            foreach (var breakSchedule in breakSchedules)
            {
                // Expands the OnDays flags into day offsets 0 to 6 from that Sunday.
                var daysOfWeek = new List<DayOfWeek>();
                var onDays = breakSchedule.OnDays;
                if (onDays.HasFlag(BreakSchedule.Days.Sun))
                {
                    daysOfWeek.Add(DayOfWeek.Sunday);
                }
                if (onDays.HasFlag(BreakSchedule.Days.Mon))
                {
                    daysOfWeek.Add(DayOfWeek.Monday);
                }
                if (onDays.HasFlag(BreakSchedule.Days.Tue))
                {
                    daysOfWeek.Add(DayOfWeek.Tuesday);
                }
                if (onDays.HasFlag(BreakSchedule.Days.Wed))
                {
                    daysOfWeek.Add(DayOfWeek.Wednesday);
                }
                if (onDays.HasFlag(BreakSchedule.Days.Thu))
                {
                    daysOfWeek.Add(DayOfWeek.Thursday);
                }
                if (onDays.HasFlag(BreakSchedule.Days.Fri))
                {
                    daysOfWeek.Add(DayOfWeek.Friday);
                }
                if (onDays.HasFlag(BreakSchedule.Days.Sat))
                {
                    daysOfWeek.Add(DayOfWeek.Saturday);
                }
                foreach (var dayOfWeek in daysOfWeek)
                {
                    var day = (int)dayOfWeek;
                    var startDay = start.AddDays(day); // Local time.
                    var fromHour = breakSchedule.FromHour;
                    var fromMinute = breakSchedule.FromMinute;
                    var toHour = breakSchedule.ToHour;
                    var toMinute = breakSchedule.ToMinute;

                    var fromTime = startDay.AddHours(fromHour).AddMinutes(fromMinute); // Local time.
                    // A window crosses midnight when it ends at or before its start, so equal from
                    // and to times mean a full 24-hour window.
                    var crossDay = fromHour > toHour || (fromHour == toHour && fromMinute >= toMinute);
                    if ((startDay.DayOfWeek == DayOfWeek.Saturday) && crossDay) // Recurring Saturday schedule that wraps into Sunday of the current week.
                    {
                        // Saturday's tail would fall into next week, so two ranges are tested
                        // instead. The first runs from this week's Sunday 00:00 up to the end time
                        // and covers the wrap from the previous Saturday. The second runs from
                        // Saturday's start up to next Sunday 00:00. Example: Sat 22:00–06:00 with
                        // a local time of Sunday 03:00 matches the first range.
                        var endTime = start.AddHours(toHour).AddMinutes(toMinute); // End on Sunday of the current week.
                        var nextWeekTime = start.AddDays(7); // Next Sunday 12:00 AM.
                        if (((start <= localTime) && (localTime < endTime)) || ((fromTime <= localTime) && (localTime < nextWeekTime)))
                        {
                            return true;
                        }
                        continue;
                    }
                    DateTime toTime;
                    // On other days a window that crosses midnight ends on the following date.
                    // Example: Mon 22:00–06:00 runs from Monday 22:00 to Tuesday 06:00, while Mon
                    // 09:00–17:00 ends the same day.
                    if (crossDay)
                    {
                        var nextDay = fromTime.AddDays(1);
                        toTime = nextDay.Date;
                    }
                    else
                    {
                        toTime = fromTime.Date;
                    }
                    toTime = toTime.AddHours(toHour).AddMinutes(toMinute);
                    // The start is inclusive and the end exclusive.
                    if ((fromTime <= localTime) && (localTime < toTime))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected Contact[] FlattenFromContacts(Configuration configuration)
        {
            // Direct From contacts plus the members of From groups, with duplicate resources
            // merged.
            return FlattenContacts(configuration.FromContacts, configuration.FromGroupIds).ToArray();
        }

        protected Contact[] FlattenToContacts(Configuration configuration, Contact receivedFrom)
        {
            var contactsToSendTo = FlattenContacts(configuration.ToContacts, configuration.ToGroupIds);
            // With BounceToSender the sender is added as a recipient. A null receivedFrom throws,
            // while a sender with a blank Resource is skipped without error.
            if (configuration.BounceToSender)
            {
                if (receivedFrom == null)
                {
                    throw new ArgumentException("ReceivedFrom cannot be null when Configuration is set up to bounce to sender.");
                }
                if (!string.IsNullOrWhiteSpace(receivedFrom.Resource))
                {
                    AddUniqueContactsToList(contactsToSendTo, receivedFrom);
                }
            }
            return contactsToSendTo.ToArray();
        }

        private List<Contact> FlattenContacts(Contact[] contacts, long[] groupIds)
        {
            var result = new List<Contact>();
            // Direct contacts go in before group members, and groups follow in groupIds order.
            AddUniqueContactsToList(result, contacts);
            foreach (var groupId in groupIds)
            {
                var group = Repository.GetGroup(groupId);
                AddUniqueContactsToList(result, group.Contacts);
            }
            return result;
        }

        private void AddUniqueContactsToList(List<Contact> result, params Contact[] contacts)
        {
            foreach (var contact in contacts)
            {
                // Duplicates are found with ResourcesEqual rather than reference equality, by
                // scanning the whole result list for each contact.
                var existingContact = result.FirstOrDefault(c => Contacts.Miscellaneous.ResourcesEqual(Context, c.Resource, contact.Resource));
                if (existingContact == null)
                {
                    result.Add(contact);
                }
                else if (existingContact.ContactId == null) // Replace older contacts entries (potentially with just a phone number) with a Contact having a real ContactId.
                {
                    // The replacement is removed and appended, so it moves to the end of the list.
                    result.Remove(existingContact);
                    result.Add(contact);
                }
            }
        }

        protected string ProcessAppendSenderInfo(Configuration configuration, string originatingAddress, string content)
        {
            // contactId holds the name returned by GetContactName. If reading contacts is not
            // permitted, a notification is shown and processing continues without a name.
            string contactId = null;
            var shouldAppendName = configuration.SenderInfoToAppend.HasFlag(Configuration.SenderInfoAppend.Name);
            if (shouldAppendName)
            {
                try
                {
                    contactId = Contacts.Miscellaneous.GetContactName(Context.ContentResolver, originatingAddress);
                }
                catch (ReadContactsUnauthorizedException)
                {
                    ShowReadContactsPermissionNeededNotification();
                }
            }
            bool hasAppendName = !string.IsNullOrWhiteSpace(contactId);

            string appendAddress = null;
            // The address is used when the Phone flag is set, or as a fallback when a name was
            // requested but none was found. Example: Name only with an unknown sender yields the
            // address in the single format.
            if (configuration.SenderInfoToAppend.HasFlag(Configuration.SenderInfoAppend.Phone) || (shouldAppendName && !hasAppendName))
            {
                appendAddress = originatingAddress;
            }
            bool hasAppendAddress = !string.IsNullOrWhiteSpace(appendAddress);

            int appendFormatResourceId;
            int bothAppendFormatResourceId;
            // Blank content selects the EmptyContent format variants. The both-format takes the
            // name first, then the address, and null is returned when neither is available.
            if (string.IsNullOrWhiteSpace(content))
            {
                appendFormatResourceId = Resource.String.SenderInfoAppendEmptyContentSingleFormat;
                bothAppendFormatResourceId = Resource.String.SenderInfoAppendEmptyContentBothFormat;
            }
            else
            {
                appendFormatResourceId = Resource.String.SenderInfoAppendSingleFormat;
                bothAppendFormatResourceId = Resource.String.SenderInfoAppendBothFormat;
            }
            string appendedContent = null;
            if (hasAppendName && hasAppendAddress)
            {
                appendedContent = Context.GetString(bothAppendFormatResourceId, contactId, appendAddress);
            }
            else if (hasAppendName)
            {
                appendedContent = Context.GetString(appendFormatResourceId, contactId);
            }
            else if (hasAppendAddress)
            {
                appendedContent = Context.GetString(appendFormatResourceId, appendAddress);
            }
            return appendedContent;
        }

        /// <summary>
        /// Only contacts whose Resource is an email address become EmailRecipients here. The SMS,
        /// MMS and attachment arrays are set empty rather than null, and
        /// IncomingBroadcastWorker.DoWork iterates them directly.
        /// </summary>
        protected virtual Message ToStorageMessage(long configurationId, int? incomingSubscriptionId, Contact receivedFrom, Contact[] sendTo, string content, long receivedAt)
        {
            Message result = new Message();
            result.ConfigurationId = configurationId;
            result.IncomingSubscriptionId = incomingSubscriptionId;
            result.Content = content;
            result.ReceivedAt = receivedAt;
            result.ReceivedFrom = receivedFrom;
            var sendToCount = sendTo.Length;
            var emailRecipients = new List<EmailRecipient>();
            for (int i = 0; i < sendToCount; i++)
            {
                var contact = sendTo[i];
                var isEmail = Contacts.Miscellaneous.IsEmail(contact.Resource);
                if (isEmail)
                {
                    var recipient = ProcessEmailRecipient(contact);
                    emailRecipients.Add(recipient);
                    continue;
                }
            }
            result.EmailRecipients = emailRecipients.ToArray();
            result.SmsRecipients = new SmsRecipient[0];
            result.MmsRecipients = new MmsRecipient[0];
            result.Attachments = new Attachment[0];
            return result;
        }

        private EmailRecipient ProcessEmailRecipient(Contact contact)
        {
            return new EmailRecipient()
            {
                Contact = contact
            };
        }

        protected void SaveNewMessages(Message[] messages)
        {
            var incomingMessagesCount = messages.Length;
            // With no new messages, nothing is read or deleted.
            if (incomingMessagesCount == 0)
            {
                return;
            }
            var storedMessages = Repository.GetMessages();
            // Example: 995 stored and 10 incoming give 995 + 10 - 1000 = 5 messages to delete. A
            // result of zero or less deletes nothing.
            var deleteCount = storedMessages.Length + incomingMessagesCount - MaxStorageMessages;
            if (deleteCount > 0)
            {
                // OrderByDescending on a bool puts fully sent messages (true) first, and ThenBy
                // orders them oldest first. If fewer than deleteCount are fully sent, unsent
                // messages are deleted too, oldest first. A message with no recipients counts as
                // fully sent, because All is true on an empty sequence.
                var messagesToDelete = storedMessages.OrderByDescending(m =>
                {
                    var smsParts = m.SmsRecipients.SelectMany(r => r.Parts);
                    if (smsParts.All(p => p.SentAt != null))
                    {
                        if (m.MmsRecipients.All(r => r.SentAt != null))
                        {
                            return m.EmailRecipients.All(r => r.SentAt != null);
                        }
                    }
                    return false; // If at least not all were processed we keep it.
                }).ThenBy(m => m.ReceivedAt).Take(deleteCount); // Remove oldest messages in the queue that were already processed first.
                // messagesToDelete is a deferred query, so it is sorted again here and in the
                // foreach below; both passes read the same stored array and yield the same
                // messages.
                var messagesToDeleteIds = messagesToDelete.Select(m => (long)m.Id).ToArray();
                Repository.DeleteMessages(messagesToDeleteIds);
                // Attachment files are removed only after the repository rows are deleted.
                foreach (var messageToDelete in messagesToDelete)
                {
                    messageToDelete.DeleteAttachmentFiles(Context);
                }
            }
            // If more than MaxStorageMessages arrive at once, every stored message is deleted and
            // the saved total still exceeds the limit.
            foreach (var message in messages)
            {
                Repository.SaveMessage(message);
            }
        }

        protected void ShowReadContactsPermissionNeededNotification()
        {
            // A new NotificationsManager is created on each call.
            var notificationsManager = new NotificationsManager(Context);
            notificationsManager.ShowReadContactsPermissionNeededNotification();
        }
    }
}
