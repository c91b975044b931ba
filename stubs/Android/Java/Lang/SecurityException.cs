// Stand-in for Java.Lang.SecurityException: what a system service throws when the app lacks a permission it needs.
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/SecurityException", DoNotGenerateAcw = true)]
	public class SecurityException : Exception
	{
		public SecurityException (string? message) : base (message) { }
	}
}
