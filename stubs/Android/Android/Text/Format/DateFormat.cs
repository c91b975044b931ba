// Stand-in for Android.Text.Format.DateFormat: whether the phone shows times in 24-hour form, taken from the current culture.
using System.Globalization;
using Android.Content;
using Android.Runtime;

namespace Android.Text.Format
{
	[Register ("android/text/format/DateFormat", DoNotGenerateAcw = true)]
	public class DateFormat : Java.Lang.Object
	{
		public static bool Is24HourFormat (Context? context) => CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains ('H');
	}
}
