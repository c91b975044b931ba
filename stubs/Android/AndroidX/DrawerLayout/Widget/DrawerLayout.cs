// Stand-in for AndroidX.DrawerLayout.Widget.DrawerLayout: keeps which drawer views are open and tells its drawer listeners when one opens or closes.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
	[Register ("androidx/drawerlayout/widget/DrawerLayout", DoNotGenerateAcw = true)]
	public class DrawerLayout : ViewGroup
	{
		readonly List<IDrawerListener> listeners = new List<IDrawerListener> ();
		readonly HashSet<View> openDrawers = new HashSet<View> ();

		public DrawerLayout (Context context) : base (context) { }
		public DrawerLayout (Context context, IAttributeSet? attrs) : base (context, attrs) { }
		protected DrawerLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public void AddDrawerListener (IDrawerListener listener) => listeners.Add (listener);

		public bool IsDrawerOpen (View drawerView) => openDrawers.Contains (drawerView);

		/// <summary>
		/// Any view opens at once here. Android rejects views that are not drawers and also reports
		/// slides and state changes.
		/// </summary>
		public void OpenDrawer (View drawerView)
		{
			if (!openDrawers.Add (drawerView))
				return;
			foreach (var listener in listeners.ToArray ())
				listener.OnDrawerOpened (drawerView);
		}

		public void CloseDrawer (View drawerView)
		{
			if (!openDrawers.Remove (drawerView))
				return;
			foreach (var listener in listeners.ToArray ())
				listener.OnDrawerClosed (drawerView);
		}

		[Register ("androidx/drawerlayout/widget/DrawerLayout$DrawerListener", DoNotGenerateAcw = true)]
		public interface IDrawerListener : IJavaObject
		{
			void OnDrawerClosed (View drawerView);

			void OnDrawerOpened (View drawerView);

			void OnDrawerSlide (View drawerView, float slideOffset);

			void OnDrawerStateChanged (int newState);
		}
	}
}
