// Stand-in for Android.App.Application: created once by the device, which then calls OnCreate.
using Android.Content;
using Android.Runtime;

namespace Android.App
{
	public partial class Application : ContextWrapper
	{
		public Application () { }
		protected Application (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		/// <summary>The application context of the running app.</summary>
		public static Context Context => global::Android.Host.Device.Application!;

		public virtual void OnCreate () { }

		public virtual void OnTerminate () { }
	}
}
