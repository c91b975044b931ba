// Stand-in for Google.Android.Material.Navigation.NavigationView: the panel a DrawerLayout opens; it holds the views the layout puts in it.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.Navigation
{
	[Register ("com/google/android/material/navigation/NavigationView", DoNotGenerateAcw = true)]
	public class NavigationView : FrameLayout
	{
		public NavigationView (Context context) : base (context) { }
		public NavigationView (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		protected NavigationView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
