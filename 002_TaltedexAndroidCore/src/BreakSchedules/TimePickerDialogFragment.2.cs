/*
 * Wraps the platform time picker dialog in a fragment that opens at a given Time and raises
 * OnTimeSet with the chosen hour and minute. The time is saved as a nested bundle under one key.
 * It is restored at the start of OnCreateDialog, before the picker reads it, so a recreated dialog
 * reopens at the same time.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.BreakSchedules
{
    internal class TimePickerDialogFragment: AppCompatDialogFragment
    {
        internal delegate void TimeSet(Time time);

        private Time time;

        internal event TimeSet OnTimeSet;

        public TimePickerDialogFragment()
        {

        }

        internal TimePickerDialogFragment(Time time)
        {
            this.time = time;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                OnRestoreInstanceState(savedInstanceState);
            }

            var hour = time.Hour;
            var minute = time.Minute;
            // Follows the device's 12- or 24-hour setting.
            var is24HourFormat = global::Android.Text.Format.DateFormat.Is24HourFormat(Activity);

            return new TimePickerDialog(Activity, OnDialogTimeSet, hour, minute, is24HourFormat);
        }

        private void OnRestoreInstanceState(Bundle bundle)
        {
            var timeBundle = bundle.GetBundle("time");
            time = Time.FromBundle(timeBundle);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            var timeBundle = time.ToBundle();
            outState.PutBundle("time", timeBundle);
        }

        private void OnDialogTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            var hourOfDay = e.HourOfDay;
            var minute = e.Minute;
            // Stored before the event is raised, so a later save keeps the chosen time.
            time = new Time(hourOfDay, minute);

            OnTimeSet?.Invoke(time);
        }
    }
}
