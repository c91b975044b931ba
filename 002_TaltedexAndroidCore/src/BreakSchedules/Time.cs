/*
 * Holds an hour and minute, round-trips them through a Bundle under fixed keys, and formats them
 * as a short time.
 */
using Android.OS;

namespace Taltedex.Android.Core.BreakSchedules
{
    struct Time
    {
        internal int Hour { get; set; }
        internal int Minute { get; set; }

        internal Time(int hour, int minute)
        {
            Hour = hour;
            Minute = minute;
        }

        internal Bundle ToBundle()
        {
            var bundle = new Bundle();

            bundle.PutInt("Hour", Hour);
            bundle.PutInt("Minute", Minute);

            return bundle;
        }

        internal static Time FromBundle(Bundle bundle)
        {
            var hour = bundle.GetInt("Hour");
            var minute = bundle.GetInt("Minute");

            return new Time(hour, minute);
        }

        internal string ToShortTimeString()
        {
            // Adds the hours and minutes to today's midnight and formats the result with the
            // current culture; for example, Time(14, 5) gives "2:05 PM" in en-US.
            return DateTime.Today.AddHours(Hour).AddMinutes(Minute).ToShortTimeString();
        }
    }
}
