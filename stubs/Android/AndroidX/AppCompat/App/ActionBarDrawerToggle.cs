// Stand-in for AndroidX.AppCompat.App.ActionBarDrawerToggle: the action bar's home button opens and closes a drawer; the icon it would animate is not drawn.
using Android.App;
using Android.Runtime;
using Android.Views;
using AndroidX.DrawerLayout.Widget;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/ActionBarDrawerToggle", DoNotGenerateAcw = true)]
	public partial class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.Widget.DrawerLayout.IDrawerListener
	{
		/// <summary>android.R.id.home, the action bar's home button.</summary>
		const int HomeId = 0x0102002c;

		readonly DrawerLayout.Widget.DrawerLayout drawerLayout;

		public ActionBarDrawerToggle (Activity activity, DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
			this.drawerLayout = drawerLayout;
		}

		public void SyncState () { }

		public void OnConfigurationChanged (global::Android.Content.Res.Configuration? newConfig) { }

		/// <summary>The home button opens the drawer (the layout's last child, after the content), or closes it when open.</summary>
		public bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId != HomeId || drawerLayout.ChildCount < 2)
				return false;
			var drawer = drawerLayout.GetChildAt (drawerLayout.ChildCount - 1)!;
			if (drawerLayout.IsDrawerOpen (drawer))
				drawerLayout.CloseDrawer (drawer);
			else
				drawerLayout.OpenDrawer (drawer);
			return true;
		}

		public void OnDrawerClosed (global::Android.Views.View drawerView) { }

		public void OnDrawerOpened (global::Android.Views.View drawerView) { }

		public void OnDrawerSlide (global::Android.Views.View drawerView, float slideOffset) { }

		public void OnDrawerStateChanged (int newState) { }
	}
}
