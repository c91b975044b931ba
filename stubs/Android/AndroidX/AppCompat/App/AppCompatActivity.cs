// Stand-in for AndroidX.AppCompat.App.AppCompatActivity: a fragment activity with an action bar and contextual action modes.
using Android.Runtime;
using AndroidX.AppCompat.View;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/AppCompatActivity", DoNotGenerateAcw = true)]
	public partial class AppCompatActivity : FragmentActivity
	{
		ActionBar? supportActionBar;

		public ActionBar? SupportActionBar => supportActionBar ??= new ActionBar ();

		/// <summary>The action mode on show, if any.</summary>
		internal ActionMode? SupportActionMode { get; private set; }

		/// <summary>Starts a contextual action mode whose menu the callback fills; null when the callback declines.</summary>
		public ActionMode? StartSupportActionMode (ActionMode.ICallback callback)
		{
			SupportActionMode?.Finish ();
			var mode = new ActionMode (this, callback);
			if (!callback.OnCreateActionMode (mode, mode.Menu))
				return null;
			callback.OnPrepareActionMode (mode, mode.Menu);
			SupportActionMode = mode;
			return mode;
		}

		internal void OnSupportActionModeFinished (ActionMode mode)
		{
			if (SupportActionMode == mode)
				SupportActionMode = null;
		}

		/// <summary>Back ends the action mode on show, if any.</summary>
		internal bool FinishSupportActionMode ()
		{
			if (SupportActionMode == null)
				return false;
			SupportActionMode.Finish ();
			return true;
		}
	}
}
