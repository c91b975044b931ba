/*
 * Wraps the platform DatePickerDialog in a fragment that starts at a given Date, saves that Date
 * under "date", and raises OnDateSet with the picked date. The saved bundle is read back before
 * the dialog is built, so a recreated fragment reopens on the same date.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.BreakSchedules
{
    class DatePickerDialogFragment : AppCompatDialogFragment
    {
        internal delegate void DateSet(Date date);
        internal event DateSet OnDateSet;

        private Date date;

        /// <summary>
        /// Android recreates fragments through this parameterless constructor; date then comes only
        /// from saved state.
        /// </summary>
        public DatePickerDialogFragment() : base() { }

        internal DatePickerDialogFragment(Date date) : base()
        {
            this.date = date;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                OnRestoreInstanceState(savedInstanceState);
            }

            var dialog = new DatePickerDialog(Activity);
            dialog.UpdateDate(new DateTime(year: date.Year, month: date.Month, day: date.Day));
            dialog.DateSet += OnDialogDateSet;

            return dialog;
        }

        private void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            var bundle = savedInstanceState.GetBundle("date");
            date = Date.FromBundle(bundle);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            var bundle = date.ToBundle();

            outState.PutBundle("date", bundle);
        }

        private void OnDialogDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            var dateTime = e.Date;

            date = new Date(year: dateTime.Year, month: dateTime.Month, day: dateTime.Day);

            // OnDateSet subscribers are not saved, so after recreation the owner has to subscribe
            // again.
            OnDateSet?.Invoke(date);
        }
    }
}
