// Stand-in for AndroidX.Fragment.App.FragmentTransaction: a list of adds, removes, shows and hides, carried out in order when committed.
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/FragmentTransaction", DoNotGenerateAcw = true)]
	public partial class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<Action> operations = new List<Action> ();
		bool committed;

		internal FragmentTransaction (FragmentManager manager) { this.manager = manager; }

		public FragmentTransaction Add (int containerViewId, Fragment fragment, string? tag)
		{
			operations.Add (() => manager.Add (fragment, containerViewId, tag));
			return this;
		}

		public FragmentTransaction Add (Fragment fragment, string? tag) => Add (0, fragment, tag);

		public FragmentTransaction Remove (Fragment fragment)
		{
			operations.Add (() => manager.Remove (fragment));
			return this;
		}

		public FragmentTransaction Show (Fragment fragment)
		{
			operations.Add (() => manager.SetHidden (fragment, false));
			return this;
		}

		public FragmentTransaction Hide (Fragment fragment)
		{
			operations.Add (() => manager.SetHidden (fragment, true));
			return this;
		}

		/// <summary>Carries the transaction out now; no back stack entry is made, so the id is -1.</summary>
		public int Commit ()
		{
			CommitNow ();
			return -1;
		}

		public void CommitNow ()
		{
			if (committed)
				throw new InvalidOperationException ("commit already called");
			committed = true;
			foreach (var operation in operations)
				operation ();
			manager.DispatchState (manager.State);
		}
	}
}
