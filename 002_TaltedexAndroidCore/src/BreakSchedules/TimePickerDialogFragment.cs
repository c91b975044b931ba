/*
 * Wraps the platform TimePickerDialog in a fragment that starts at a given Time, saves that Time
 * under "time", and raises OnTimeSet with the picked hour and minute.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.BreakSchedules
{
    public class TimePickerDialogFragment : AppCompatDialogFragment
    {
        internal delegate void TimeSet(Time time);
        internal event TimeSet OnTimeSet;

        private Time time;

        /// <summary>
        /// Android uses this on recreation; time then comes from saved state, or stays 0:00 without
        /// it.
        /// </summary>
        public TimePickerDialogFragment() : base()
        {

        }

        internal TimePickerDialogFragment(Time time) : base()
        {
            this.time = time;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                OnRestoreInstanceState(savedInstanceState);
            }

            // No callback is passed to the constructor; results arrive through the TimeSet event
            // subscribed below. is24HourView false gives a 12-hour clock with AM/PM.
            var dialog = new TimePickerDialog(contextThemeWrapper: (Context)Activity,
                                              theme: 0,
                                              callBack: null,
                                              hourOfDay: time.Hour,
                                              minute: time.Minute,
                                              is24HourView: false);

            dialog.UpdateTime(time.Hour, time.Minute);
            dialog.TimeSet += OnDialogTimeSet;

            return dialog;
        }

        private void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            var bundle = savedInstanceState.GetBundle("time");
            time = Time.FromBundle(bundle);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            var bundle = time.ToBundle();

            outState.PutBundle("time", bundle);
        }

        private void OnDialogTimeSet(object? sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // The picked time also becomes the saved state, so a recreation after this shows the
            // new value.
            time = new Time(hour: e.HourOfDay, minute: e.Minute);

            OnTimeSet?.Invoke(time);
        }
    }
}
