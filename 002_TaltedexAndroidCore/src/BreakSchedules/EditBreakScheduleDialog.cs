/*
 * Shows an alert dialog for editing one break schedule: seven day toggles and from/to time fields.
 * Results come back through OnBreakScheduleEditComplete or OnBreakScheduleEditCancel. The day set
 * lives in the days field, which is kept in step with the toggles and saved under "days". The
 * times live in the two TimePickerView fields, which keep them across recreation through their own
 * view state. Time pickers open as child fragments tagged fromTime and toTime, so a restored
 * dialog can find them and reconnect their results; OK stays disabled while no day is selected.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Taltedex.Android.Core.Storage;
using AlertDialog = Android.App.AlertDialog;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.BreakSchedules
{
    class EditBreakScheduleDialog : AppCompatDialogFragment
    {
        /// <summary>
        /// Tags for the child time picker fragments; OnRestoreInstanceState looks them up by these
        /// to reattach handlers.
        /// </summary>
        private const string FromTimeTag = "fromTime";
        private const string ToTimeTag = "toTime";

        private ToggleButton sunView, monView, tueView, wedView, thuView, friView, satView;
        private TimePickerView fromView, toView;
        private ImageButton fromButton, toButton;

        /// <summary>
        /// Casts the fragment's Dialog to the platform AlertDialog built in OnCreateDialog and asks
        /// it for the OK button.
        /// </summary>
        private Button PositiveButton => ((AlertDialog)Dialog).GetButton((int)DialogButtonType.Positive);

        internal delegate void BreakScheduleEditCancel();
        internal delegate void BreakScheduleEditComplete(Storage.BreakSchedule.Days days, Time from, Time to);

        internal event BreakScheduleEditCancel? OnBreakScheduleEditCancel;
        internal event BreakScheduleEditComplete? OnBreakScheduleEditComplete;

        private Storage.BreakSchedule.Days days;
        /// <summary>
        /// from and to are only starting values for the time fields; after recreation they are null
        /// and are not read.
        /// </summary>
        private Time? from;
        private Time? to;

        public EditBreakScheduleDialog() : base()
        {
            // Android also uses this parameterless constructor on recreation. It starts with no
            // days and null times, so a new schedule opens with OK disabled and both times at
            // 0:00.
            days = Storage.BreakSchedule.Days.None;
        }

        internal EditBreakScheduleDialog(Storage.BreakSchedule.Days days, Time from, Time to) : base()
        {
            this.days = days;
            this.from = from;
            this.to = to;
        }

        public override Dialog OnCreateDialog(Bundle? savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);

            LayoutInflater inflater = Activity.LayoutInflater;
            View content = inflater.Inflate(Resource.Layout.EditBreakScheduleDialog, null);

            sunView = content.FindViewById<ToggleButton>(Resource.Id.EditBreakScheduleDialogSun);
            monView = content.FindViewById<ToggleButton>(Resource.Id.EditBreakScheduleDialogMon);
            tueView = content.FindViewById<ToggleButton>(Resource.Id.EditBreakScheduleDialogTue);
            wedView = content.FindViewById<ToggleButton>(Resource.Id.EditBreakScheduleDialogWed);
            thuView = content.FindViewById<ToggleButton>(Resource.Id.EditBreakScheduleDialogThu);
            friView = content.FindViewById<ToggleButton>(Resource.Id.EditBreakScheduleDialogFri);
            satView = content.FindViewById<ToggleButton>(Resource.Id.EditBreakScheduleDialogSat);

            fromView = content.FindViewById<TimePickerView>(Resource.Id.EditBreakScheduleDialogFromView);
            toView = content.FindViewById<TimePickerView>(Resource.Id.EditBreakScheduleDialogToView);

            fromButton = content.FindViewById<ImageButton>(Resource.Id.EditBreakScheduleDialogFromChange);
            toButton = content.FindViewById<ImageButton>(Resource.Id.EditBreakScheduleDialogToChange);

            // On a fresh start the fields take the constructor times, and a null time becomes
            // Time(0, 0) through GetValueOrDefault. On recreation the TimePickerViews keep their
            // own saved times, so only days and the picker handlers are restored.
            if (savedInstanceState == null)
            {
                fromView.Time = from!.GetValueOrDefault();
                toView.Time = to!.GetValueOrDefault();
            }
            else
            {
                OnRestoreInstanceState(savedInstanceState);
            }

            PopulateWeekViews();

            // Handlers are attached through Miscellaneous.AddOnGlobalLayout, and in any case after
            // PopulateWeekViews, so the initial Checked values do not pass through
            // OnDayCheckedChange.
            Miscellaneous.AddOnGlobalLayout(sunView, () => sunView.CheckedChange += OnDayCheckedChange);
            Miscellaneous.AddOnGlobalLayout(monView, () => monView.CheckedChange += OnDayCheckedChange);
            Miscellaneous.AddOnGlobalLayout(tueView, () => tueView.CheckedChange += OnDayCheckedChange);
            Miscellaneous.AddOnGlobalLayout(wedView, () => wedView.CheckedChange += OnDayCheckedChange);
            Miscellaneous.AddOnGlobalLayout(thuView, () => thuView.CheckedChange += OnDayCheckedChange);
            Miscellaneous.AddOnGlobalLayout(friView, () => friView.CheckedChange += OnDayCheckedChange);
            Miscellaneous.AddOnGlobalLayout(satView, () => satView.CheckedChange += OnDayCheckedChange);

            fromView.Click += OnFromViewClick;
            toView.Click += OnToViewClick;

            fromButton.Click += OnFromChangeClick;
            toButton.Click += OnToChangeClick;

            builder.SetView(content);
            builder.SetPositiveButton(Resource.String.Ok, OnOkClick);
            builder.SetNegativeButton(Resource.String.Cancel, OnCancelClick);

            var dialog = builder.Create();
            // OK's initial enabled state is set when the dialog is shown; after that,
            // OnDayCheckedChange keeps it current.
            dialog.ShowEvent += (s, e) =>
            {
                PositiveButton.Enabled = days != Storage.BreakSchedule.Days.None;
            };

            return dialog;
        }

        private void OnRestoreInstanceState(Bundle bundle)
        {
            // Only days is read here. The lookups below reconnect any time picker still open,
            // because event subscriptions are not part of saved state.
            days = (Storage.BreakSchedule.Days)bundle.GetInt("days");

            var fromFragment = Miscellaneous.FindFragmentByTag<TimePickerDialogFragment>(ChildFragmentManager, FromTimeTag);
            if (fromFragment != null)
            {
                fromFragment.OnTimeSet += OnFromTimePicked;
            }

            var toFragment = Miscellaneous.FindFragmentByTag<TimePickerDialogFragment>(ChildFragmentManager, ToTimeTag);
            if (toFragment != null)
            {
                toFragment.OnTimeSet += OnToTimePicked;
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("days", (int)days);
        }

        private void PopulateWeekViews()
        {
            sunView.Checked = days.HasFlag(Storage.BreakSchedule.Days.Sun);
            monView.Checked = days.HasFlag(Storage.BreakSchedule.Days.Mon);
            tueView.Checked = days.HasFlag(Storage.BreakSchedule.Days.Tue);
            wedView.Checked = days.HasFlag(Storage.BreakSchedule.Days.Wed);
            thuView.Checked = days.HasFlag(Storage.BreakSchedule.Days.Thu);
            friView.Checked = days.HasFlag(Storage.BreakSchedule.Days.Fri);
            satView.Checked = days.HasFlag(Storage.BreakSchedule.Days.Sat);
        }

        private void OnCancelClick(object sender, DialogClickEventArgs e)
        {
            OnBreakScheduleEditCancel?.Invoke();
        }

        private void OnOkClick(object sender, DialogClickEventArgs e)
        {
            // The times are read from the fields, not from the from and to fields, so picks made
            // in the dialog are included.
            OnBreakScheduleEditComplete?.Invoke(days, fromView.Time, toView.Time);
        }

        private void OnDayCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var view = (ToggleButton)sender;
            var isChecked = view.Checked;

            Storage.BreakSchedule.Days day;
            // Each toggle maps to one flag; a sender that is none of the seven throws.
            if (view == sunView) day = Storage.BreakSchedule.Days.Sun;
            else if (view == monView) day = Storage.BreakSchedule.Days.Mon;
            else if (view == tueView) day = Storage.BreakSchedule.Days.Tue;
            else if (view == wedView) day = Storage.BreakSchedule.Days.Wed;
            else if (view == thuView) day = Storage.BreakSchedule.Days.Thu;
            else if (view == friView) day = Storage.BreakSchedule.Days.Fri;
            else if (view == satView) day = Storage.BreakSchedule.Days.Sat;
            else throw new InvalidOperationException("Toggle button is not mapped to a day of the week.");

            if (isChecked)
            {
                // Example: with days = Mon | Wed, unchecking Wed runs days &= ~Wed and leaves Mon.
                // Unchecking Mon then leaves None, and OK is disabled.
                days |= day;
            }
            else
            {
                days &= ~day;
            }

            PositiveButton.Enabled = days != Storage.BreakSchedule.Days.None;
        }

        private void OnFromViewClick(object sender, EventArgs e)
        {
            LaunchFromTimePickerDialog();
        }

        private void OnFromChangeClick(object sender, EventArgs e)
        {
            LaunchFromTimePickerDialog();
        }

        private void LaunchFromTimePickerDialog()
        {
            // The picker opens on the field's current time and reports back through
            // OnFromTimePicked. The tag lets a recreated dialog find it.
            var dialog = new TimePickerDialogFragment(fromView.Time);
            dialog.OnTimeSet += OnFromTimePicked;
            dialog.Show(ChildFragmentManager, FromTimeTag);
        }

        private void OnToViewClick(object sender, EventArgs e)
        {
            LaunchToTimePickerDialog();
        }

        private void OnToChangeClick(object sender, EventArgs e)
        {
            LaunchToTimePickerDialog();
        }

        private void LaunchToTimePickerDialog()
        {
            // Same as the from picker, but under ToTimeTag and reporting to OnToTimePicked.
            var dialog = new TimePickerDialogFragment(toView.Time);
            dialog.OnTimeSet += OnToTimePicked;
            dialog.Show(ChildFragmentManager, ToTimeTag);
        }

        private void OnFromTimePicked(Time time)
        {
            // Assigning Time also refreshes the field's text and raises its OnTimeChanged.
            fromView.Time = time;
        }

        private void OnToTimePicked(Time time)
        {
            toView.Time = time;
        }
    }
}
