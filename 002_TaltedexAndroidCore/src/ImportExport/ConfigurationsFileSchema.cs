/*
 * Holds the key names and enumerations that describe the layout of a configurations import/export
 * file, with nested static classes mirroring how objects nest inside it. The top-level keys name
 * the system id, the configurations list and the groups list. Configuration and Group hold the
 * keys found inside each entry, and their own nested classes hold the keys of list items such as
 * contacts, substrings and break schedules. The [Flags] enums supply bit values that combine with
 * bitwise OR into one number, while Mode is a plain enumeration.
 */
using System;

namespace Taltedex.Android.Core.ImportExport
{
    static class ConfigurationsFileSchema
    {
        internal const string SystemId = "systemId";
        internal const string Configurations = "configurations";
        internal const string Groups = "groups";

        internal static class Configuration
        {
            internal const string Name = "name";
            internal const string IsActive = "isActive";

            internal const string Targets = "targets";
            /// <summary>
            /// Bit values combine, so Sms | Calls gives 0b101, which is 5, and all three targets
            /// give 7.
            /// </summary>
            [Flags]
            internal enum Target
            {
                Sms = 0b1,
                Mms = 0b10,
                Calls = 0b100
            }

            internal const string IncomingSubscriptionIds = "incomingSubscriptionIds";

            internal const string ForwardFromEveryone = "forwardFromEveryone";
            internal const string FromContacts = "fromContacts";
            /// <summary>
            /// Key names for each item of the fromContacts list; ToContact and Group.Contact use
            /// the same two strings under different parents.
            /// </summary>
            internal static class FromContact
            {
                internal const string ContactId = "contactId";
                internal const string Resource = "resource";
            }
            internal const string FromGroupIds = "fromGroupIds";

            internal const string ContactMatches = "contactMatches";
            internal static class ContactMatch
            {
                internal const string Match = "match";
                internal const string MatchPositions = "matchPositions";
                /// <summary>
                /// Start | End gives 0b101 (5); Substring.Positions uses the same bit layout.
                /// </summary>
                [Flags]
                internal enum Positions
                {
                    Start = 0b1,
                    Middle = 0b10,
                    End = 0b100
                }
            }

            internal const string BounceToSender = "bounceToSender";

            internal const string ToContacts = "toContacts";
            internal static class ToContact
            {
                internal const string ContactId = "contactId";
                internal const string Resource = "resource";
            }
            internal const string ToGroupIds = "toGroupIds";

            internal const string OutgoingSubscriptionId = "outgoingSubscriptionId";
            internal const string FixedMessage = "fixedMessage";
            internal const string CallNotificationContent = "callNotificationContent";

            internal const string Substrings = "substrings";
            internal static class Substring
            {
                internal const string Find = "find";
                internal const string IsRegex = "isRegex";
                internal const string FindPositions = "findPositions";
                [Flags]
                internal enum Positions
                {
                    Start = 0b1,
                    Middle = 0b10,
                    End = 0b100
                }
                internal const string FindMode = "findMode";
                /// <summary>
                /// Not marked as flags, so the members take 0, 1 and 2 by declaration order rather
                /// than bit values.
                /// </summary>
                internal enum Mode
                {
                    Optional,
                    RequireExist,
                    RequireAbsent
                }
                internal const string Replace = "replace";
                internal const string OrderIndex = "orderIndex";
            }

            /// <summary>
            /// Name and Phone take the implicit values 1 and 2, so Name | Phone is 3 and None is 0.
            /// </summary>
            [Flags]
            internal enum SenderInfoAppend
            {
                None = 0b0,
                Name,
                Phone
            }
            internal const string SenderInfoToAppend = "senderInfoToAppend";

            internal const string BreakSchedules = "breakSchedules";
            internal static class BreakSchedule
            {
                internal const string OnDays = "onDays";
                /// <summary>
                /// Holds one bit per weekday, from Sun at bit 0 to Sat at bit 6; Mon | Fri is
                /// 0b100010, which is 34, and all seven days give 127.
                /// </summary>
                [Flags]
                internal enum Days
                {
                    None = 0b0,
                    Sun = 0b1,
                    Mon = 0b10,
                    Tue = 0b100,
                    Wed = 0b1000,
                    Thu = 0b10000,
                    Fri = 0b100000,
                    Sat = 0b1000000
                }
                /// <summary>
                /// Each break schedule keeps its start and end as separate hour and minute keys.
                /// </summary>
                internal const string FromHour = "fromHour";
                internal const string FromMinute = "fromMinute";
                internal const string ToHour = "toHour";
                internal const string ToMinute = "toMinute";
            }
        }

        internal static class Group
        {
            internal const string Id = "id";
            internal const string Name = "name";
            internal const string Contacts = "contacts";
            internal static class Contact
            {
                internal const string ContactId = "contactId";
                internal const string Resource = "resource";
            }
        }
    }
}
