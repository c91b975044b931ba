// Stand-in for AndroidX.Fragment.App.FragmentActivity: an activity whose fragments follow its lifecycle, fill its options menu and may come from a layout's <fragment> tags.
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/FragmentActivity", DoNotGenerateAcw = true)]
	public partial class FragmentActivity : Activity, AndroidX.Lifecycle.ILifecycleOwner
	{
		FragmentManager? supportFragmentManager;

		/// <summary>A layout's &lt;fragment&gt; tags make fragments of the activity inflating it.</summary>
		static FragmentActivity ()
		{
			LayoutInflater.FragmentTagHandler = (context, parent, attrs) => CreateFragmentFromTag (
				context as FragmentActivity ?? throw new InvalidOperationException ("A <fragment> tag needs a FragmentActivity to inflate it"), attrs);
		}

		public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager (this, null);

		protected override void OnCreate (Bundle? savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SupportFragmentManager.DispatchState (Fragment.Created);
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			SupportFragmentManager.DispatchState (Fragment.Started);
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			SupportFragmentManager.DispatchState (Fragment.Resumed);
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			SupportFragmentManager.DispatchState (Fragment.Started);
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			SupportFragmentManager.DispatchState (Fragment.ViewCreated);
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			SupportFragmentManager.DispatchState (Fragment.Initializing);
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			SupportFragmentManager.DispatchSaveInstanceState ();
		}

		internal override bool CreatePanelMenu (IMenu menu)
			=> OnCreateOptionsMenu (menu) | SupportFragmentManager.DispatchCreateOptionsMenu (menu, MenuInflater);

		internal override bool PreparePanel (IMenu menu)
			=> OnPrepareOptionsMenu (menu) | SupportFragmentManager.DispatchPrepareOptionsMenu (menu);

		internal override bool PerformOptionsItemSelected (IMenuItem item)
			=> OnOptionsItemSelected (item) || SupportFragmentManager.DispatchOptionsItemSelected (item);

		/// <summary>
		/// Makes the fragment a layout's &lt;fragment android:name android:id android:tag&gt; names: it is added
		/// to the activity (or to the fragment whose view is being made) and its view stands in the layout.
		/// </summary>
		static View CreateFragmentFromTag (FragmentActivity activity, IAttributeSet attrs)
		{
			const string AndroidNamespace = XmlAttributeSet.AndroidNamespace;
			var name = attrs.GetAttributeValue (AndroidNamespace, "name") ?? attrs.GetAttributeValue (null, "class")
				?? throw new InvalidOperationException ("A <fragment> tag names no class");
			var type = AppDomain.CurrentDomain.GetAssemblies ()
				.Select (assembly => assembly.GetType (name, false, true))
				.FirstOrDefault (found => found != null && typeof (Fragment).IsAssignableFrom (found))
				?? throw new InvalidOperationException ($"No fragment class {name}");
			var manager = Fragment.CreatingView?.ChildFragmentManager ?? activity.SupportFragmentManager;
			var fragment = (Fragment) Activator.CreateInstance (type, nonPublic: true)!;
			fragment.InLayout = true;
			var id = attrs.GetAttributeValue (AndroidNamespace, "id");
			manager.Add (fragment, id == null ? 0 : XmlAttributeSet.IdOf (id), attrs.GetAttributeValue (AndroidNamespace, "tag"));
			// The view is made now, whatever the activity's state: the layout needs it.
			fragment.MoveToState (Math.Max (manager.State, Fragment.Created));
			if (fragment.View == null)
				fragment.CreateView ();
			var view = fragment.View ?? throw new InvalidOperationException ($"Fragment {name} did not create a view.");
			if (fragment.Id != 0)
				view.Id = fragment.Id;
			return view;
		}
	}
}
