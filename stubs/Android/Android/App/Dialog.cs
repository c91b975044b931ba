// Stand-in for Android.App.Dialog: a window over its activity; the device lists it while it shows, and back cancels it when it may be cancelled.
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/Dialog", DoNotGenerateAcw = true)]
	public partial class Dialog : Java.Lang.Object
	{
		bool cancelable = true;
		bool created, hidden;

		public Dialog (Context context) { Context = context; }

		public Context Context { get; }

		internal bool IsShowing { get; private set; }

		internal View? ContentView { get; set; }

		/// <summary>Raised each time the dialog shows.</summary>
		public event EventHandler? ShowEvent;

		/// <summary>What the owner (a DialogFragment) hears when the dialog goes away.</summary>
		internal Action? Dismissed;

		public void SetCancelable (bool flag) => cancelable = flag;

		/// <summary>Builds the content the first time the dialog shows, as Android's onCreate does.</summary>
		internal virtual void OnCreateContent () { }

		public virtual void Show ()
		{
			if (IsShowing) {
				if (hidden) {
					hidden = false;
					global::Android.Host.Device.DialogShown (this);
				}
				return;
			}
			if (!created) {
				created = true;
				OnCreateContent ();
			}
			IsShowing = true;
			global::Android.Host.Device.DialogShown (this);
			ShowEvent?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>Takes the dialog off the screen while its activity is stopped; Show brings it back.</summary>
		internal void Hide ()
		{
			if (!IsShowing || hidden)
				return;
			hidden = true;
			global::Android.Host.Device.DialogDismissed (this);
		}

		public virtual void Dismiss ()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			hidden = false;
			global::Android.Host.Device.DialogDismissed (this);
			Dismissed?.Invoke ();
		}

		internal void Cancel () => Dismiss ();

		public virtual void OnBackPressed ()
		{
			if (cancelable)
				Cancel ();
		}
	}
}
