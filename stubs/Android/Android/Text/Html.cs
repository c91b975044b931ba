// Stand-in for Android.Text.Html: HTML text becomes plain text (tags dropped, entities decoded), as nothing is drawn.
using System.Net;
using System.Text.RegularExpressions;
using Android.Runtime;

namespace Android.Text
{
	[Register ("android/text/Html", DoNotGenerateAcw = true)]
	public static class Html
	{
		static readonly Regex lineBreak = new Regex (@"<br\s*/?>|</p>|</div>|</li>", RegexOptions.IgnoreCase);
		static readonly Regex tag = new Regex (@"<[^>]*>");

		public static ISpanned FromHtml (string? source, FromHtmlOptions flags)
		{
			var text = lineBreak.Replace (source ?? "", "\n");
			text = WebUtility.HtmlDecode (tag.Replace (text, ""));
			return new SpannedString (text.TrimEnd ('\n'));
		}

		public static string EscapeHtml (string? text) => WebUtility.HtmlEncode (text ?? "");
	}

	[Flags]
	public enum FromHtmlOptions
	{
		ModeLegacy = 0,
		ModeCompact = 63,
	}
}
