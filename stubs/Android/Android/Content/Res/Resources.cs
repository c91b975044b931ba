// Stand-in for Android.Content.Res.Resources: the app's strings, plurals and colours from its res/values, formatted as Android formats them.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		// %[index$][flags][width][.precision]conversion, as java.util.Formatter reads it.
		static readonly Regex specifier = new Regex (@"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([a-zA-Z%])");

		internal Resources () { }

		public virtual DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();

		public string GetString (int id) => ResourceTable.GetString (id);

		public string GetString (int id, params Java.Lang.Object? [] formatArgs) => Format (GetString (id), formatArgs);

		/// <summary>The plural's text for the quantity by English rules ("one" for 1, else "other"), as the app's strings are English.</summary>
		public string GetQuantityString (int id, int quantity)
		{
			var texts = ResourceTable.GetPlurals (id);
			return texts.TryGetValue (quantity == 1 ? "one" : "other", out var text) ? text : texts ["other"];
		}

		public string GetQuantityString (int id, int quantity, params Java.Lang.Object? [] formatArgs) => Format (GetQuantityString (id, quantity), formatArgs);

		public int GetColor (int id) => ResourceTable.GetColor (id);

		/// <summary>String.format in the current locale, as Resources.getString(id, args) does: %s, %d, %f, %x, %c, %b, %%, %n with argument indexes, flags, width and precision.</summary>
		internal static string Format (string format, Java.Lang.Object? [] formatArgs)
		{
			var culture = CultureInfo.CurrentCulture;
			int next = 0;
			return specifier.Replace (format, match => {
				var conversion = match.Groups [5].Value [0];
				if (conversion == '%')
					return "%";
				if (conversion == 'n')
					return "\n";
				var index = match.Groups [1].Success ? int.Parse (match.Groups [1].Value) - 1 : next++;
				if (index >= formatArgs.Length)
					throw new FormatException ($"Format specifier '{match.Value}' has no argument.");
				var flags = match.Groups [2].Value;
				var precision = match.Groups [4].Success ? int.Parse (match.Groups [4].Value) : (int?) null;
				var text = FormatArgument (conversion, flags, precision, Unwrap (formatArgs [index]), culture);
				var width = match.Groups [3].Success ? int.Parse (match.Groups [3].Value) : 0;
				if (flags.Contains ('-'))
					return text.PadRight (width);
				return flags.Contains ('0') && text.Length < width && (text [0] == '-' || text [0] == '+')
					? text [0] + text.Substring (1).PadLeft (width - 1, '0')
					: text.PadLeft (width, flags.Contains ('0') ? '0' : ' ');
			});
		}

		/// <summary>The value a Java object stands for: the boxed string or number behind its handle.</summary>
		static object? Unwrap (Java.Lang.Object? value)
			=> value == null ? null : value.Handle != IntPtr.Zero ? JNIEnv.FromHandle (value.Handle) : value;

		static string FormatArgument (char conversion, string flags, int? precision, object? value, CultureInfo culture)
		{
			switch (char.ToLowerInvariant (conversion)) {
			case 's':
				var text = ToJavaString (value);
				if (precision < text.Length)
					text = text.Substring (0, precision.Value);
				return conversion == 'S' ? text.ToUpper (culture) : text;
			case 'b':
				var flag = value is bool b ? b : value != null;
				return flag ? "true" : "false";
			case 'c':
				return value is char c ? c.ToString () : throw Mismatch (conversion, value);
			case 'd':
				if (!IsIntegral (value))
					throw Mismatch (conversion, value);
				var number = System.Convert.ToInt64 (value);
				var digits = flags.Contains (',') ? number.ToString ("N0", culture) : number.ToString (culture);
				return number >= 0 && flags.Contains ('+') ? "+" + digits : digits;
			case 'x':
				if (!IsIntegral (value))
					throw Mismatch (conversion, value);
				var hex = value is int i ? i.ToString ("x") : System.Convert.ToInt64 (value).ToString ("x");
				return conversion == 'X' ? hex.ToUpperInvariant () : hex;
			case 'f':
				if (value is not (double or float or decimal))
					throw Mismatch (conversion, value);
				var real = System.Convert.ToDouble (value);
				var formatted = real.ToString ((flags.Contains (',') ? "N" : "F") + (precision ?? 6), culture);
				return real >= 0 && flags.Contains ('+') ? "+" + formatted : formatted;
			default:
				throw new FormatException ($"Unknown format conversion '{conversion}'.");
			}
		}

		static bool IsIntegral (object? value) => value is int or long or short or sbyte or byte;

		static Exception Mismatch (char conversion, object? value)
			=> new FormatException ($"%{conversion} can't format {value?.GetType ().Name ?? "null"}.");

		/// <summary>Java's String.valueOf: "null", "true"/"false", and doubles as Double.toString writes them (10.0, 1.0E7).</summary>
		static string ToJavaString (object? value)
		{
			switch (value) {
			case null:
				return "null";
			case bool b:
				return b ? "true" : "false";
			case double or float:
				var real = System.Convert.ToDouble (value);
				if (double.IsNaN (real) || double.IsInfinity (real))
					return double.IsNaN (real) ? "NaN" : real > 0 ? "Infinity" : "-Infinity";
				var shortest = value is float f ? f.ToString ("R", CultureInfo.InvariantCulture) : real.ToString ("R", CultureInfo.InvariantCulture);
				var magnitude = Math.Abs (real);
				if (real == 0 || (magnitude >= 1e-3 && magnitude < 1e7))
					return shortest.Contains ('.') ? shortest : shortest + ".0";
				var exponent = (int) Math.Floor (Math.Log10 (magnitude));
				var mantissa = (real / Math.Pow (10, exponent)).ToString ("R", CultureInfo.InvariantCulture);
				return (mantissa.Contains ('.') ? mantissa : mantissa + ".0") + "E" + exponent;
			default:
				return System.Convert.ToString (value, CultureInfo.InvariantCulture) ?? "null";
			}
		}
	}
}
