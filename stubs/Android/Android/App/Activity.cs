// Stand-in for Android.App.Activity: a screen the device moves through its lifecycle; it keeps its intent, content view, options menu and result.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public partial class Activity : ContextWrapper
	{
		enum State { Initialized, Created, Started, Resumed, Destroyed }

		State state;
		Result resultCode = Result.Canceled;
		Intent? resultData;
		IMenu? optionsMenu;
		bool optionsMenuStale = true;

		public Activity () { }
		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual Intent? Intent { get; set; }

		internal bool IsFinishing { get; private set; }

		public bool IsDestroyed => state == State.Destroyed;

		/// <summary>Where the result goes when the activity finishes (the activity or fragment that started it for a result).</summary>
		internal Action<Result, Intent?>? ResultTarget { get; set; }

		internal View? ContentView { get; private set; }

		internal IMenu? OptionsMenu => optionsMenu;

		public virtual LayoutInflater LayoutInflater => LayoutInflater.From (this);

		public virtual MenuInflater MenuInflater => new MenuInflater (this);

		public virtual void SetContentView (int layoutResID) => ContentView = LayoutInflater.Inflate (layoutResID, null);

		public View? FindViewById (int id) => ContentView?.FindViewById (id);

		public T? FindViewById<T> (int id) where T : View => ContentView?.FindViewById<T> (id);

		protected virtual void OnCreate (Bundle? savedInstanceState) { }

		protected virtual void OnPostCreate (Bundle? savedInstanceState) { }

		protected virtual void OnStart () { }

		protected virtual void OnResume () { }

		protected virtual void OnPause () { }

		protected virtual void OnStop () { }

		protected virtual void OnDestroy () { }

		protected virtual void OnNewIntent (Intent? intent) { }

		protected virtual void OnSaveInstanceState (Bundle outState) { }

		protected virtual void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent? data) { }

		public virtual void OnConfigurationChanged (global::Android.Content.Res.Configuration newConfig) { }

		/// <summary>Back with nothing else to close: the activity finishes.</summary>
		public virtual void OnBackPressed () => Finish ();

		public virtual bool OnCreateOptionsMenu (IMenu menu) => true;

		public virtual bool OnPrepareOptionsMenu (IMenu menu) => true;

		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;

		/// <summary>Has the options menu built again after the current step, as Android does before it next shows it.</summary>
		public virtual void InvalidateOptionsMenu ()
		{
			optionsMenuStale = true;
			if (state == State.Resumed)
				global::Android.Host.Device.RunOnMainThread (CreateOptionsMenu);
		}

		void CreateOptionsMenu ()
		{
			if (!optionsMenuStale || state != State.Resumed)
				return;
			optionsMenuStale = false;
			var menu = new Menu (this, PerformOptionsItemSelected);
			optionsMenu = CreatePanelMenu (menu) && PreparePanel (menu) ? menu : null;
		}

		/// <summary>Fills the options menu: the activity's items, then (in FragmentActivity) its fragments'.</summary>
		internal virtual bool CreatePanelMenu (IMenu menu) => OnCreateOptionsMenu (menu);

		internal virtual bool PreparePanel (IMenu menu) => OnPrepareOptionsMenu (menu);

		/// <summary>A tapped options menu item: the activity first, then (in FragmentActivity) its fragments.</summary>
		internal virtual bool PerformOptionsItemSelected (IMenuItem item) => OnOptionsItemSelected (item);

		public virtual void Finish ()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			global::Android.Host.Device.RunOnMainThread (() => global::Android.Host.Device.Remove (this));
		}

		public void SetResult ([GeneratedEnum] Result resultCode) => SetResult (resultCode, null);

		public void SetResult ([GeneratedEnum] Result resultCode, Intent? data)
		{
			this.resultCode = resultCode;
			resultData = data;
		}

		internal void DeliverResult () => ResultTarget?.Invoke (resultCode, resultData);

		public override void StartActivity (Intent? intent) => StartActivityForResult (intent, -1);

		public virtual void StartActivityForResult (Intent? intent, int requestCode)
		{
			Action<Result, Intent?>? onResult = null;
			if (requestCode >= 0)
				onResult = (code, data) => OnActivityResult (requestCode, code, data);
			global::Android.Host.Device.StartActivity (intent!, onResult);
		}

		/// <summary>Runs the action now: the device has one thread, the main one.</summary>
		public void RunOnUiThread (Action action) => action ();

		/// <summary>Asks for permissions; the device answers as a user tapping Allow, after the current step.</summary>
		public void RequestPermissions (string[] permissions, int requestCode)
		{
			global::Android.Host.Device.RunOnMainThread (() => {
				var grantResults = global::Android.Host.Device.GrantPermissions (permissions);
				OnRequestPermissionsResult (requestCode, permissions, grantResults);
			});
		}

		public virtual void OnRequestPermissionsResult (int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

		/// <summary>False: the user never denied a request on this device, so no rationale is due.</summary>
		public virtual bool ShouldShowRequestPermissionRationale (string permission) => false;

		internal void PerformCreate (Bundle? savedInstanceState)
		{
			OnCreate (savedInstanceState);
			state = State.Created;
		}

		internal void PerformPostCreate (Bundle? savedInstanceState) => OnPostCreate (savedInstanceState);

		internal void PerformStart ()
		{
			if (state != State.Created)
				return;
			OnStart ();
			state = State.Started;
		}

		internal void PerformResume ()
		{
			if (state != State.Started)
				return;
			OnResume ();
			state = State.Resumed;
			global::Android.Host.Device.RunOnMainThread (CreateOptionsMenu);
		}

		internal void PerformNewIntent (Intent intent) => OnNewIntent (intent);

		internal void PerformPause ()
		{
			if (state != State.Resumed)
				return;
			OnPause ();
			state = State.Started;
		}

		/// <summary>Stops the activity; one that is not finishing saves its state first, as Android does before it may drop it.</summary>
		internal void PerformStop ()
		{
			if (state != State.Started)
				return;
			if (!IsFinishing)
				OnSaveInstanceState (new Bundle ());
			OnStop ();
			state = State.Created;
		}

		/// <summary>Finishes the activity at once (its task is cleared): no result goes back.</summary>
		internal void FinishNow ()
		{
			IsFinishing = true;
			PerformPause ();
			PerformStop ();
			PerformDestroy ();
		}

		internal void PerformDestroy ()
		{
			if (state != State.Created)
				return;
			OnDestroy ();
			state = State.Destroyed;
			foreach (var dialog in global::Android.Host.Device.Dialogs.Where (dialog => dialog.Context == this).ToArray ())
				dialog.Dismiss ();
		}
	}
}
