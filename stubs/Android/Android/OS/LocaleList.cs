// Stand-in for Android.OS.LocaleList: the user's preferred locales, which on the device is the one current locale.
namespace Android.OS
{
	public sealed class LocaleList : Java.Lang.Object
	{
		readonly Java.Util.Locale [] locales;

		LocaleList (params Java.Util.Locale [] locales) { this.locales = locales; }

		public static LocaleList AdjustedDefault => new LocaleList (Java.Util.Locale.Default);

		public int Size () => locales.Length;

		public Java.Util.Locale Get (int index) => locales [index];
	}
}
