// Stand-in for Android.Content.Context and ContextWrapper: every context works on the one device and its app; each area adds its members in a partial file.
using Android.Runtime;

namespace Android.Content
{
	public abstract partial class Context : Java.Lang.Object
	{
		protected Context () { }
		protected Context (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		/// <summary>Every context of the app hands out the application the device created.</summary>
		public virtual Context ApplicationContext => global::Android.Host.Device.Application!;

		public virtual string PackageName => global::Android.Host.Device.PackageName;
	}

	public partial class ContextWrapper : Context
	{
		public ContextWrapper () { }
		public ContextWrapper (Context? baseContext) { BaseContext = baseContext; }
		protected ContextWrapper (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public Context? BaseContext { get; }
	}
}
