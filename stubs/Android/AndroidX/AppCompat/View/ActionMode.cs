// Stand-in for AndroidX.AppCompat.View.ActionMode: a contextual action bar whose menu its callback fills; tapping an item goes to the callback, and finishing tells it.
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;

namespace AndroidX.AppCompat.View
{
	[Register ("androidx/appcompat/view/ActionMode", DoNotGenerateAcw = true)]
	public partial class ActionMode : Java.Lang.Object
	{
		readonly AppCompatActivity activity;
		readonly ICallback callback;
		bool finished;

		internal ActionMode (AppCompatActivity activity, ICallback callback)
		{
			this.activity = activity;
			this.callback = callback;
			Menu = new global::Android.Views.Menu (activity, item => callback.OnActionItemClicked (this, item));
		}

		public IMenu Menu { get; }

		public MenuInflater MenuInflater => new MenuInflater (activity);

		public void Finish ()
		{
			if (finished)
				return;
			finished = true;
			callback.OnDestroyActionMode (this);
			activity.OnSupportActionModeFinished (this);
		}

		[Register ("androidx/appcompat/view/ActionMode$Callback", DoNotGenerateAcw = true)]
		public interface ICallback : IJavaObject
		{
			bool OnActionItemClicked (ActionMode? mode, IMenuItem? item);

			bool OnCreateActionMode (ActionMode? mode, IMenu? menu);

			void OnDestroyActionMode (ActionMode? mode);

			bool OnPrepareActionMode (ActionMode? mode, IMenu? menu);
		}
	}
}
