// Stand-in for Android.App.DatePickerDialog: an alert dialog holding a date (today at first); OK hands it to the DateSet handlers.
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.App
{
	[Register ("android/app/DatePickerDialog", DoNotGenerateAcw = true)]
	public partial class DatePickerDialog : AlertDialog
	{
		readonly TextView dateView;
		DateTime date;

		public DatePickerDialog (Context context) : base (context)
		{
			dateView = new TextView (context);
			View = dateView;
			UpdateDate (DateTime.Today);
			SetButton (DialogButtonType.Positive, "OK", (sender, e) => DateSet?.Invoke (this, new DateSetEventArgs (date)));
			SetButton (DialogButtonType.Negative, "Cancel", null);
		}

		public event EventHandler<DateSetEventArgs>? DateSet;

		/// <summary>Sets the date the dialog shows, as the user turning its dials would.</summary>
		public void UpdateDate (DateTime date)
		{
			this.date = date.Date;
			dateView.Text = this.date.ToString ("yyyy-MM-dd");
		}

		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs (DateTime date) { Date = date; }

			public DateTime Date { get; }
		}
	}
}
