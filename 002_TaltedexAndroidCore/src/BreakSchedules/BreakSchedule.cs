/*
 * Holds a break schedule's days and its start and end times, and converts it in two ways. It goes
 * to and from an Android Bundle, where each Time is nested as its own bundle under its property
 * name. It also goes to and from the storage record, which splits each Time into separate hour and
 * minute fields.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.BreakSchedules;

public class BreakSchedule : BundleableEntity
{
    internal Storage.BreakSchedule.Days Days { get; set; }
    internal Time From { get; set; }
    internal Time To { get; set; }

    internal override void FromBundle(Bundle bundle)
    {
        Days = (Storage.BreakSchedule.Days)bundle.GetInt(nameof(Days));
        // The null-forgiving reads assume the bundle came from ToBundle, which always writes both
        // the From and To keys.
        From = Time.FromBundle(bundle.GetBundle(nameof(From))!);
        To = Time.FromBundle(bundle.GetBundle(nameof(To))!);
    }

    internal override Bundle ToBundle()
    {
        Bundle bundle = new Bundle();

        bundle.PutInt(nameof(Days), (int)Days);
        bundle.PutBundle(nameof(From), From.ToBundle());
        bundle.PutBundle(nameof(To), To.ToBundle());

        return bundle;
    }

    internal Storage.BreakSchedule ToStorage()
    {
        return new Storage.BreakSchedule
        {
            OnDays = Days,
            FromHour = From.Hour,
            FromMinute = From.Minute,
            ToHour = To.Hour,
            ToMinute = To.Minute
        };
    }

    internal void FromStorage(Storage.BreakSchedule schedule)
    {
        Days = schedule.OnDays;

        From = new Time(schedule.FromHour, schedule.FromMinute);
        To = new Time(schedule.ToHour, schedule.ToMinute);
    }
}
