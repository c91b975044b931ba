// Stand-in for Java.Util.Locale: a language (and country), the default one being the process's current UI culture.
using System.Globalization;

namespace Java.Util
{
	public sealed class Locale : Java.Lang.Object
	{
		readonly CultureInfo culture;

		Locale (CultureInfo culture) { this.culture = culture; }

		public static Locale Default => new Locale (CultureInfo.CurrentUICulture);

		/// <summary>The ISO 639 language code, e.g. "en"; empty for the invariant culture.</summary>
		public string Language => culture.TwoLetterISOLanguageName == "iv" ? "" : culture.TwoLetterISOLanguageName;
	}
}
