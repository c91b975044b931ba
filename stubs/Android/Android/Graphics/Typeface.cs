// Stand-in for Android.Graphics.Typeface and TypefaceStyle: a font is just its style; nothing is drawn.
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Typeface", DoNotGenerateAcw = true)]
	public sealed class Typeface : Java.Lang.Object
	{
		static readonly Typeface [] defaults = Enum.GetValues<TypefaceStyle> ().Select (style => new Typeface (style)).ToArray ();

		Typeface (TypefaceStyle style) { Style = style; }

		public TypefaceStyle Style { get; }

		public static Typeface Default => defaults [(int) TypefaceStyle.Normal];

		public static Typeface DefaultBold => defaults [(int) TypefaceStyle.Bold];

		public static Typeface DefaultFromStyle (TypefaceStyle style) => defaults [(int) style];

		public override string ToString () => Style.ToString ();
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3,
	}
}
