// Stand-in for AndroidX.Fragment.App.Fragment: a part of a screen that its fragment manager moves through its lifecycle as the host activity moves; it keeps its view, tag, id and child fragments.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/Fragment", DoNotGenerateAcw = true)]
	public partial class Fragment : Java.Lang.Object, AndroidX.Lifecycle.ILifecycleOwner
	{
		internal const int Initializing = 0, Created = 1, ViewCreated = 2, Started = 3, Resumed = 4;

		static int created;

		FragmentManager? childFragmentManager;
		bool hasOptionsMenu;

		public Fragment () { }

		/// <summary>The fragment's unique name in its manager, kept by PutFragment.</summary>
		internal string Who { get; } = "fragment:" + ++created;

		internal int State { get; private set; }

		/// <summary>The manager the fragment is added to; null before it is added and after it is removed.</summary>
		internal FragmentManager? Manager { get; set; }

		/// <summary>Set for a fragment a layout's &lt;fragment&gt; tag made: its view goes into the layout, not into a container.</summary>
		internal bool InLayout { get; set; }

		internal bool IsHidden { get; set; }

		/// <summary>The container view id (or the &lt;fragment&gt; tag's id); 0 for none.</summary>
		internal int Id { get; set; }

		internal string? Tag { get; set; }

		internal View? View { get; private set; }

		public FragmentActivity? Activity => Manager?.Host;

		public Context? Context => Activity;

		public Resources Resources => RequireContext ().Resources;

		public bool IsAdded => Manager != null;

		public FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager (RequireActivity (), this);

		/// <summary>Whether the fragment adds items to its activity's options menu; a change rebuilds the menu.</summary>
		public bool HasOptionsMenu {
			get => hasOptionsMenu;
			set {
				if (hasOptionsMenu == value)
					return;
				hasOptionsMenu = value;
				if (IsAdded && !IsHidden)
					Activity!.InvalidateOptionsMenu ();
			}
		}

		internal FragmentActivity RequireActivity () => Activity ?? throw new InvalidOperationException ($"Fragment {this} not attached to an activity.");

		internal Context RequireContext () => Context ?? throw new InvalidOperationException ($"Fragment {this} not attached to a context.");

		public string GetString (int resId) => RequireContext ().GetString (resId);

		public string GetString (int resId, params Java.Lang.Object[]? formatArgs) => RequireContext ().GetString (resId, formatArgs);

		public virtual void OnCreate (Bundle? savedInstanceState) { }

		public virtual View? OnCreateView (LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState) => null;

		public virtual void OnViewCreated (View view, Bundle? savedInstanceState) { }

		public virtual void OnViewStateRestored (Bundle? savedInstanceState) { }

		public virtual void OnSaveInstanceState (Bundle outState) { }

		public virtual void OnDestroyView () { }

		public virtual void OnDestroy () { }

		public virtual void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater) { }

		public virtual void OnPrepareOptionsMenu (IMenu menu) { }

		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;

		public void StartActivity (Intent? intent) => RequireActivity ().StartActivity (intent);

		public void StartActivityForResult (Intent? intent, int requestCode)
		{
			RequireActivity ();
			global::Android.Host.Device.StartActivity (intent!, (code, data) => OnActivityResult (requestCode, (int) code, data));
		}

		public virtual void OnActivityResult (int requestCode, int resultCode, Intent? data) { }

		/// <summary>Asks for permissions; the device answers as a user tapping Allow, after the current step, to this fragment.</summary>
		public void RequestPermissions (string[] permissions, int requestCode)
		{
			RequireActivity ();
			global::Android.Host.Device.RunOnMainThread (() => {
				var grantResults = global::Android.Host.Device.GrantPermissions (permissions);
				OnRequestPermissionsResult (requestCode, permissions, grantResults);
			});
		}

		public virtual void OnRequestPermissionsResult (int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

		public bool ShouldShowRequestPermissionRationale (string permission) => RequireActivity ().ShouldShowRequestPermissionRationale (permission);

		/// <summary>The fragment creating its view now: a &lt;fragment&gt; tag in that view becomes its child.</summary>
		internal static Fragment? CreatingView { get; private set; }

		/// <summary>Moves the fragment up or down its lifecycle to a state, its child fragments with it.</summary>
		internal void MoveToState (int target)
		{
			while (State < target) {
				switch (State) {
				case Initializing:
					OnCreate (null);
					break;
				case Created:
					if (View == null)
						CreateView ();
					OnViewStateRestored (null);
					break;
				case ViewCreated:
					OnStarted ();
					break;
				}
				State++;
				childFragmentManager?.DispatchState (State);
			}
			while (State > target) {
				State--;
				childFragmentManager?.DispatchState (State);
				switch (State) {
				case ViewCreated:
					OnStopped ();
					break;
				case Created:
					DestroyView ();
					break;
				case Initializing:
					OnDestroy ();
					break;
				}
			}
		}

		/// <summary>Creates the fragment's view and puts it into its container (a layout's &lt;fragment&gt; tag places it itself).</summary>
		internal virtual void CreateView ()
		{
			ViewGroup? container = null;
			if (Id != 0 && !InLayout)
				container = Manager!.FindContainer (Id);
			var creating = CreatingView;
			CreatingView = this;
			try {
				View = OnCreateView (LayoutInflater.From (RequireContext ()), container, null);
			} finally {
				CreatingView = creating;
			}
			if (View == null)
				return;
			if (IsHidden)
				View.Visibility = ViewStates.Gone;
			container?.AddView (View);
			OnViewCreated (View, null);
		}

		internal virtual void DestroyView ()
		{
			OnDestroyView ();
			if (View?.Parent is ViewGroup parent && !InLayout)
				parent.RemoveView (View);
			View = null;
		}

		internal virtual void OnStarted () { }

		internal virtual void OnStopped () { }

		internal void SaveInstanceState ()
		{
			if (State < Created)
				return;
			OnSaveInstanceState (new Bundle ());
			childFragmentManager?.DispatchSaveInstanceState ();
		}

		internal bool CreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			if (IsHidden)
				return false;
			var show = false;
			if (HasOptionsMenu) {
				show = true;
				OnCreateOptionsMenu (menu, inflater);
			}
			return (childFragmentManager?.DispatchCreateOptionsMenu (menu, inflater) ?? false) | show;
		}

		internal bool PrepareOptionsMenu (IMenu menu)
		{
			if (IsHidden)
				return false;
			var show = false;
			if (HasOptionsMenu) {
				show = true;
				OnPrepareOptionsMenu (menu);
			}
			return (childFragmentManager?.DispatchPrepareOptionsMenu (menu) ?? false) | show;
		}

		internal bool OptionsItemSelected (IMenuItem item)
		{
			if (IsHidden)
				return false;
			if (HasOptionsMenu && OnOptionsItemSelected (item))
				return true;
			return childFragmentManager?.DispatchOptionsItemSelected (item) ?? false;
		}

		public override string ToString () => $"{GetType ().Name}{{{Who}}}" + (Id != 0 ? $" id=0x{Id:x}" : "") + (Tag != null ? $" tag={Tag}" : "");
	}
}
