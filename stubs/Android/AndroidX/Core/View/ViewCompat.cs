// Stand-in for AndroidX.Core.View.ViewCompat: the compatibility helpers the app calls, applied to the view's state.
using Android.Runtime;

namespace AndroidX.Core.View
{
	[Register ("androidx/core/view/ViewCompat", DoNotGenerateAcw = true)]
	public static class ViewCompat
	{
		public static void SetElevation (global::Android.Views.View view, float elevation) => view.Elevation = elevation;
	}
}
