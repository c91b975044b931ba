// Stand-in for Android.App.TimePickerDialog: an alert dialog holding an hour and a minute; OK hands them to the TimeSet handlers.
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.App
{
	[Register ("android/app/TimePickerDialog", DoNotGenerateAcw = true)]
	public partial class TimePickerDialog : AlertDialog
	{
		readonly bool is24HourView;
		readonly TextView timeView;
		int hourOfDay, minute;

		public TimePickerDialog (Context contextThemeWrapper, int theme, EventHandler<TimeSetEventArgs>? callBack, int hourOfDay, int minute, bool is24HourView)
			: base (contextThemeWrapper)
		{
			this.is24HourView = is24HourView;
			if (callBack != null)
				TimeSet += callBack;
			timeView = new TextView (contextThemeWrapper);
			View = timeView;
			UpdateTime (hourOfDay, minute);
			SetButton (DialogButtonType.Positive, "OK", (sender, e) => TimeSet?.Invoke (this, new TimeSetEventArgs (this.hourOfDay, this.minute)));
			SetButton (DialogButtonType.Negative, "Cancel", null);
		}

		public event EventHandler<TimeSetEventArgs>? TimeSet;

		/// <summary>Sets the time the dialog shows, as the user turning its dials would.</summary>
		public void UpdateTime (int hourOfDay, int minuteOfHour)
		{
			this.hourOfDay = hourOfDay;
			minute = minuteOfHour;
			timeView.Text = is24HourView
				? $"{hourOfDay:00}:{minute:00}"
				: $"{(hourOfDay + 11) % 12 + 1}:{minute:00} {(hourOfDay < 12 ? "AM" : "PM")}";
		}

		public class TimeSetEventArgs : EventArgs
		{
			public TimeSetEventArgs (int hourOfDay, int minute)
			{
				HourOfDay = hourOfDay;
				Minute = minute;
			}

			public int HourOfDay { get; }

			public int Minute { get; }
		}
	}
}
