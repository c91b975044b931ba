// Stand-in for AndroidX.AppCompat.App.ActionBar: keeps whether its home button shows and works; nothing is drawn.
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/ActionBar", DoNotGenerateAcw = true)]
	public partial class ActionBar : Java.Lang.Object
	{
		internal ActionBar () { }

		internal bool DisplayHomeAsUpEnabled { get; private set; }

		internal bool HomeButtonEnabled { get; private set; }

		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

		public void SetHomeButtonEnabled (bool enabled) => HomeButtonEnabled = enabled;
	}
}
