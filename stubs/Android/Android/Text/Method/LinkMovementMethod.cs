// Stand-in for Android.Text.Method.IMovementMethod and LinkMovementMethod: marks a TextView's links as tappable; nothing is drawn.
using Android.Runtime;

namespace Android.Text.Method
{
	[Register ("android/text/method/MovementMethod", DoNotGenerateAcw = true)]
	public interface IMovementMethod : IJavaObject
	{
	}

	[Register ("android/text/method/LinkMovementMethod", DoNotGenerateAcw = true)]
	public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
	{
		static LinkMovementMethod? instance;

		protected LinkMovementMethod () { }

		public static IMovementMethod Instance => instance ??= new LinkMovementMethod ();
	}
}
