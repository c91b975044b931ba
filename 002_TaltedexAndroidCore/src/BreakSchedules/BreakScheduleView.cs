/*
 * Renders one break schedule as a single localized sentence inside the row layout it inflates.
 * OnEntityChanged is called through the EntityView<BreakSchedule> base. It turns the Days flags
 * into a day phrase and compares From with To to pick a same-day or next-day format. It then
 * writes the sentence into the one description TextView found during construction.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.BreakSchedules
{
    class BreakScheduleView : EntityView<BreakSchedule>
    {
        private TextView descriptionView;

        internal BreakScheduleView(Context context) : base(context)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Inflating with this as the root attaches the layout's children to this view, so the
            // lookup below searches them. descriptionView must be set before OnEntityChanged runs.
            var view = ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.BreakScheduleView, this);

            descriptionView = view.FindViewById<TextView>(Resource.Id.BreakScheduleViewDescription);
        }

        internal override void OnEntityChanged(BreakSchedule entity)
        {
            var days = entity.Days;
            string daysText;

            // Only an exact match with Everyday uses the single every-day string. Any other
            // combination lists its days in Sunday-to-Saturday order.
            if (days == Storage.BreakSchedule.Days.Everyday)
            {
                daysText = Context.GetString(Resource.String.BreakScheduleDescriptionEveryday);
            }
            else
            {
                var daysList = new List<string>();

                if (days.HasFlag(Storage.BreakSchedule.Days.Sun))
                    daysList.Add(Context.GetString(Resource.String.BreakScheduleSundays));

                if (days.HasFlag(Storage.BreakSchedule.Days.Mon))
                    daysList.Add(Context.GetString(Resource.String.BreakScheduleMondays));

                if (days.HasFlag(Storage.BreakSchedule.Days.Tue))
                    daysList.Add(Context.GetString(Resource.String.BreakScheduleTuesdays));

                if (days.HasFlag(Storage.BreakSchedule.Days.Wed))
                    daysList.Add(Context.GetString(Resource.String.BreakScheduleWednesdays));

                if (days.HasFlag(Storage.BreakSchedule.Days.Thu))
                    daysList.Add(Context.GetString(Resource.String.BreakScheduleThursdays));

                if (days.HasFlag(Storage.BreakSchedule.Days.Fri))
                    daysList.Add(Context.GetString(Resource.String.BreakScheduleFridays));

                if (days.HasFlag(Storage.BreakSchedule.Days.Sat))
                    daysList.Add(Context.GetString(Resource.String.BreakScheduleSaturdays));

                // The branches below expect at least one day flag; with none, count is 0 and
                // GetRange(0, -1) throws. The edit dialog keeps OK disabled while Days is None.
                int count = daysList.Count;

                if (count == 1)
                {
                    daysText = Context.GetString(Resource.String.BreakScheduleDescriptionOneDay, daysList[0]);
                }
                else if (count == 2)
                {
                    daysText = Context.GetString(Resource.String.BreakScheduleDescriptionTwoDays, daysList[0], daysList[1]);
                }
                else
                {
                    // For Mon, Wed and Fri, range is "Mondays, Wednesdays" and "Fridays" goes into
                    // the format's separate last slot.
                    var range = string.Join(", ", daysList.GetRange(0, count - 1)).TrimEnd(' ');

                    daysText = Context.GetString(Resource.String.BreakScheduleDescriptionThreeMoreDays, range, daysList[count - 1]);
                }
            }

            var from = entity.From;
            var to = entity.To;

            var fromText = from.ToShortTimeString();
            var toText = to.ToShortTimeString();

            // An end at or before the start means the break runs past midnight. 22:00 to 06:00 and
            // 09:00 to 09:00 both take the next-day format; 09:00 to 17:30 takes the same-day one.
            int format = from.Hour > to.Hour || (from.Hour == to.Hour && from.Minute >= to.Minute)
                ? Resource.String.BreakScheduleDescriptionNextDayFormat
                : Resource.String.BreakScheduleDescriptionSameDayFormat;

            descriptionView.Text = Context.GetString(format, daysText, fromText, toText);
        }
    }
}
