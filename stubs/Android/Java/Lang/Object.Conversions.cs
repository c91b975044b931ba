// Stand-in for Java.Lang.Object's conversions from .NET values: the app passes strings and numbers where Java objects are asked for (format arguments).
using Android.Runtime;

namespace Java.Lang
{
	public partial class Object
	{
		public static implicit operator Object? (string? value) => value == null ? null : new Object (JNIEnv.ToHandle (value), JniHandleOwnership.DoNotTransfer);

		public static implicit operator Object (int value) => new Integer (value);

		public static implicit operator Object (double value) => new Object (JNIEnv.ToHandle (value), JniHandleOwnership.DoNotTransfer);
	}
}
