// Stand-in for Java.Util.Regex.Pattern and Matcher: a compiled regular expression and its whole-input match.
namespace Java.Util.Regex
{
	public sealed class Pattern : Java.Lang.Object
	{
		readonly string regex;

		Pattern (string regex)
		{
			this.regex = regex;
		}

		public static Pattern Compile (string regex) => new Pattern (regex);

		public Matcher Matcher (string input) => new Matcher (regex, input);
	}

	public sealed class Matcher : Java.Lang.Object
	{
		readonly string regex;
		readonly string input;

		internal Matcher (string regex, string input)
		{
			this.regex = regex;
			this.input = input;
		}

		/// <summary>Whether the whole input matches, as Java's matches() has it.</summary>
		public bool Matches () => System.Text.RegularExpressions.Regex.IsMatch (input, @"\A(?:" + regex + @")\z");
	}
}
