// Stand-in for Java.Util.Concurrent.IFuture: a result that may not be there yet; Get waits for it.
using Android.Runtime;

namespace Java.Util.Concurrent
{
	public interface IFuture : IJavaObject
	{
		Java.Lang.Object? Get ();
	}
}
