// Stand-in for AndroidX.Core.Content.ContextCompat: the context's permission check and resources, as on Android 14.
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Core.Content
{
	public class ContextCompat : Java.Lang.Object
	{
		protected ContextCompat () { }

		public static Permission CheckSelfPermission (Context context, string permission) => context.CheckSelfPermission (permission);
	}
}
