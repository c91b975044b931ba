// Stand-in for Android.Views.ViewTreeObserver: holds the global-layout listeners that the device runs after it lays a screen out.
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/ViewTreeObserver", DoNotGenerateAcw = true)]
	public sealed class ViewTreeObserver : Java.Lang.Object
	{
		internal ViewTreeObserver () { }

		public event EventHandler? GlobalLayout;

		public void DispatchOnGlobalLayout () => GlobalLayout?.Invoke (this, EventArgs.Empty);
	}
}
