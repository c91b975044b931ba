// Stand-in for Android.Util.Patterns: the e-mail address pattern Android uses to recognise an address (its escaped underscore written plainly, as .NET needs).
using Android.Runtime;
using Java.Util.Regex;

namespace Android.Util
{
	[Register ("android/util/Patterns", DoNotGenerateAcw = true)]
	public static class Patterns
	{
		public static Pattern EmailAddress { get; } = Pattern.Compile (
			@"[a-zA-Z0-9\+\._\%\-\+]{1,256}" +
			@"\@" +
			@"[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}" +
			@"(" +
				@"\." +
				@"[a-zA-Z0-9][a-zA-Z0-9\-]{0,25}" +
			@")+");
	}
}
