/*
 * Holds a year, month and day and converts them to and from a Bundle under fixed keys. Dialogs and
 * views use this to carry a date across recreation and to show it as short text.
 */
using Android.OS;

namespace Taltedex.Android.Core.BreakSchedules
{
    struct Date
    {
        internal int Year { get; set; }
        internal int Month { get; set; }
        internal int Day { get; set; }

        internal Date(int year, int month, int day)
        {
            Year = year;
            Month = month;
            Day = day;
        }

        internal Bundle ToBundle()
        {
            var bundle = new Bundle();

            bundle.PutInt("Year", Year);
            bundle.PutInt("Month", Month);
            bundle.PutInt("Day", Day);

            return bundle;
        }

        internal static Date FromBundle(Bundle bundle)
        {
            var year = bundle.GetInt("Year");
            var month = bundle.GetInt("Month");
            var day = bundle.GetInt("Day");

            return new Date(year, month, day);
        }

        internal string ToShortDateString()
        {
            // The default all-zero Date shows as empty text; FromBundle also yields it when the
            // keys are absent. Any other value must be a valid DateTime date with a 1-based month,
            // or the constructor below throws.
            if (Year == 0 && Month == 0 && Day == 0)
                return string.Empty;

            var dateTime = new DateTime(Year, Month, Day);

            return dateTime.ToShortDateString();
        }
    }
}
