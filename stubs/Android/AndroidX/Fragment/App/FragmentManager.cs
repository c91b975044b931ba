// Stand-in for AndroidX.Fragment.App.FragmentManager: the fragments of an activity (or of a parent fragment), kept in the order added and moved to the host's state.
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/FragmentManager", DoNotGenerateAcw = true)]
	public partial class FragmentManager : Java.Lang.Object
	{
		readonly List<Fragment> fragments = new List<Fragment> ();

		internal FragmentManager (FragmentActivity host, Fragment? parent)
		{
			Host = host;
			Parent = parent;
			State = parent?.State ?? Fragment.Initializing;
		}

		internal FragmentActivity Host { get; }

		/// <summary>The fragment whose child fragments these are; null for the activity's own.</summary>
		internal Fragment? Parent { get; }

		internal int State { get; private set; }

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		/// <summary>The fragment last added with that id (its container's or its &lt;fragment&gt; tag's).</summary>
		public Fragment? FindFragmentById (int id) => fragments.LastOrDefault (fragment => fragment.Id == id);

		public Fragment? FindFragmentByTag (string? tag) => tag == null ? null : fragments.LastOrDefault (fragment => fragment.Tag == tag);

		/// <summary>Puts a reference to a fragment into a bundle, for GetFragment to find it again.</summary>
		public void PutFragment (Bundle bundle, string key, Fragment fragment)
		{
			if (fragment.Manager != this)
				throw new InvalidOperationException ($"Fragment {fragment} is not currently in the FragmentManager");
			bundle.PutString (key, fragment.Who);
		}

		public Fragment? GetFragment (Bundle bundle, string key)
		{
			var who = bundle.GetString (key);
			if (who == null)
				return null;
			return fragments.FirstOrDefault (fragment => fragment.Who == who)
				?? throw new InvalidOperationException ($"Fragment no longer exists for key {key}: unique id {who}");
		}

		/// <summary>Adds a fragment; it follows the manager's state at the end of the transaction.</summary>
		internal void Add (Fragment fragment, int containerViewId, string? tag)
		{
			if (fragment.Manager != null)
				throw new InvalidOperationException ($"Fragment already added: {fragment}");
			fragment.Manager = this;
			fragment.Tag = tag;
			if (containerViewId != 0)
				fragment.Id = containerViewId;
			fragments.Add (fragment);
			if (fragment.HasOptionsMenu && !fragment.IsHidden)
				Host.InvalidateOptionsMenu ();
		}

		internal void Remove (Fragment fragment)
		{
			if (!fragments.Remove (fragment))
				return;
			fragment.MoveToState (Fragment.Initializing);
			fragment.Manager = null;
			if (fragment.HasOptionsMenu && !fragment.IsHidden)
				Host.InvalidateOptionsMenu ();
		}

		internal void SetHidden (Fragment fragment, bool hidden)
		{
			if (fragment.IsHidden == hidden)
				return;
			fragment.IsHidden = hidden;
			if (fragment.View != null)
				fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
			if (fragment.HasOptionsMenu)
				Host.InvalidateOptionsMenu ();
		}

		/// <summary>The view a fragment's view goes into: found in the parent fragment's view, or in the activity's.</summary>
		internal ViewGroup FindContainer (int id)
		{
			var container = Parent != null ? Parent.View?.FindViewById (id) : Host.FindViewById (id);
			return container as ViewGroup ?? throw new ArgumentException ($"No view found for id 0x{id:x} for fragment");
		}

		internal void DispatchState (int state)
		{
			State = state;
			foreach (var fragment in fragments.ToArray ())
				fragment.MoveToState (state);
		}

		internal void DispatchSaveInstanceState ()
		{
			foreach (var fragment in fragments.ToArray ())
				fragment.SaveInstanceState ();
		}

		internal bool DispatchCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			var show = false;
			if (State >= Fragment.Created)
				foreach (var fragment in fragments.ToArray ())
					show |= fragment.CreateOptionsMenu (menu, inflater);
			return show;
		}

		internal bool DispatchPrepareOptionsMenu (IMenu menu)
		{
			var show = false;
			if (State >= Fragment.Created)
				foreach (var fragment in fragments.ToArray ())
					show |= fragment.PrepareOptionsMenu (menu);
			return show;
		}

		internal bool DispatchOptionsItemSelected (IMenuItem item)
		{
			if (State < Fragment.Created)
				return false;
			foreach (var fragment in fragments.ToArray ())
				if (fragment.OptionsItemSelected (item))
					return true;
			return false;
		}
	}
}
