// Stand-in for AndroidX.AppCompat.App.AppCompatDialogFragment: a dialog fragment as AppCompat themes it; it adds nothing here.
using Android.Runtime;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/AppCompatDialogFragment", DoNotGenerateAcw = true)]
	public partial class AppCompatDialogFragment : DialogFragment
	{
		public AppCompatDialogFragment () { }
	}
}
