// Stand-in for Android.Text.ISpanned, IEditable, SpannedString and SpannableStringBuilder: text whose markup (spans) is dropped; only the characters are kept.
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
	[Register ("android/text/Spanned", DoNotGenerateAcw = true)]
	public interface ISpanned : ICharSequence
	{
	}

	[Register ("android/text/Editable", DoNotGenerateAcw = true)]
	public interface IEditable : ISpanned
	{
	}

	[Register ("android/text/SpannedString", DoNotGenerateAcw = true)]
	public sealed class SpannedString : Java.Lang.Object, ISpanned
	{
		readonly string text;

		public SpannedString (string text) { this.text = text; }

		public override string ToString () => text;
	}

	[Register ("android/text/SpannableStringBuilder", DoNotGenerateAcw = true)]
	public sealed class SpannableStringBuilder : Java.Lang.Object, IEditable
	{
		readonly string text;

		public SpannableStringBuilder (string text) { this.text = text; }

		public override string ToString () => text;
	}
}
