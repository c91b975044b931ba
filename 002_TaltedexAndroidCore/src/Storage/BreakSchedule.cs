/*
 * A plain data record for one weekly break. It holds a set of weekdays as bit flags and a start
 * and end time as separate hour and minute integers, and nothing here checks their ranges.
 */
using Android.Content;
using Android.Database;
using System;

namespace Taltedex.Android.Core.Storage
{
    internal class BreakSchedule
    {
        /// <summary>
        /// Each day is its own bit, so days combine with |. For example, Mon | Wed | Fri is 2 + 8 +
        /// 32 = 42, and Everyday is 127.
        /// </summary>
        [Flags]
        internal enum Days
        {
            None = 0,
            Sun = 1,
            Mon = 2,
            Tue = 4,
            Wed = 8,
            Thu = 16,
            Fri = 32,
            Sat = 64,
            Everyday = Sun | Mon | Tue | Wed | Thu | Fri | Sat
        }

        internal Days OnDays
        {
            get;
            set;
        }

        internal int FromHour
        {
            get;
            set;
        }

        internal int FromMinute
        {
            get;
            set;
        }

        internal int ToHour
        {
            get;
            set;
        }

        internal int ToMinute
        {
            get;
            set;
        }
    }
}
