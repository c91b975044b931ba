// Stand-in for AndroidX.Fragment.App.DialogFragment: a fragment that shows a dialog while it is started; the dialog going away removes the fragment.
using Android.App;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/DialogFragment", DoNotGenerateAcw = true)]
	public partial class DialogFragment : Fragment
	{
		bool cancelable = true;
		bool dismissed;

		public DialogFragment () { }

		public Dialog? Dialog { get; private set; }

		public bool Cancelable {
			get => cancelable;
			set {
				cancelable = value;
				Dialog?.SetCancelable (value);
			}
		}

		public virtual Dialog OnCreateDialog (Bundle? savedInstanceState) => new Dialog (RequireContext ());

		/// <summary>Adds the fragment to a manager under a tag; its dialog shows once the fragment is started.</summary>
		public void Show (FragmentManager manager, string? tag)
		{
			dismissed = false;
			manager.BeginTransaction ().Add (this, tag).Commit ();
		}

		public void Dismiss ()
		{
			if (dismissed)
				return;
			dismissed = true;
			Dialog?.Dismiss ();
			Manager?.BeginTransaction ().Remove (this).Commit ();
		}

		/// <summary>Makes the dialog where a fragment makes its view, then the view, if any, which the dialog then shows.</summary>
		internal override void CreateView ()
		{
			var dialog = OnCreateDialog (null);
			dialog.SetCancelable (cancelable);
			dialog.Dismissed += Dismiss;
			Dialog = dialog;
			base.CreateView ();
			if (View != null)
				dialog.ContentView = View;
		}

		internal override void OnStarted () => Dialog?.Show ();

		/// <summary>Hidden, not dismissed: the dialog comes back when the activity shows again.</summary>
		internal override void OnStopped () => Dialog?.Hide ();

		internal override void DestroyView ()
		{
			if (Dialog != null) {
				Dialog.Dismissed -= Dismiss;
				Dialog.Dismiss ();
				Dialog = null;
			}
			base.DestroyView ();
		}
	}
}
