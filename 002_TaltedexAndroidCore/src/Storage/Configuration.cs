/*
 * A mutable settings record with no logic of its own. It covers which traffic kinds apply, which
 * incoming subscriptions, contacts, groups and name matches are watched, where output goes and how
 * its content is shaped, plus break schedules. Nothing here checks that the values fit together. A
 * null array or string simply means the value is unset.
 */
using Android.Content;
using Android.Database;
using System;

namespace Taltedex.Android.Core.Storage
{
    internal class Configuration
    {
        /// <summary>
        /// These are bit flags, so one configuration can cover several kinds at once; Sms | Calls
        /// is 1 + 4 = 5. No member is named for zero.
        /// </summary>
        [Flags]
        internal enum Target
        {
            Sms = 1,
            Mms = 2,
            Calls = 4
        }

        /// <summary>
        /// Name | Phone is 3 and appends both; None is 0.
        /// </summary>
        [Flags]
        internal enum SenderInfoAppend
        {
            None = 0,
            Name = 1,
            Phone = 2
        }

        /// <summary>
        /// Nullable, so a configuration can be held without an id.
        /// </summary>
        internal long? Id
        {
            get;
            set;
        }

        internal string? Name
        {
            get;
            set;
        }

        internal bool IsActive
        {
            get;
            set;
        }

        internal Target Targets
        {
            get;
            set;
        }

        internal int[]? IncomingSubscriptionIds
        {
            get;
            set;
        }

        internal bool ForwardFromEveryone
        {
            get;
            set;
        }

        internal Contact[]? FromContacts
        {
            get;
            set;
        }

        internal long[]? FromGroupIds
        {
            get;
            set;
        }

        internal ContactMatch[]? ContactMatches
        {
            get;
            set;
        }

        internal bool BounceToSender
        {
            get;
            set;
        }

        internal Contact[]? ToContacts
        {
            get;
            set;
        }

        internal long[]? ToGroupIds
        {
            get;
            set;
        }

        /// <summary>
        /// A single nullable id, unlike the array of incoming subscription ids above.
        /// </summary>
        internal int? OutgoingSubscriptionId
        {
            get;
            set;
        }

        internal string? FixedMessage
        {
            get;
            set;
        }

        internal string? CallNotificationContent
        {
            get;
            set;
        }

        internal Substring[]? Substrings
        {
            get;
            set;
        }

        internal SenderInfoAppend SenderInfoToAppend
        {
            get;
            set;
        }

        /// <summary>
        /// Each entry is one BreakSchedule. The array may be null, empty or hold several.
        /// </summary>
        internal BreakSchedule[]? BreakSchedules
        {
            get;
            set;
        }
    }
}
