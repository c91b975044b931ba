// Stand-in for Android.Content.Context's system members: permission checks, system services and broadcasts, answered by the device.
using Android.Content.PM;

namespace Android.Content
{
	public abstract partial class Context
	{
		public virtual Permission CheckSelfPermission (string permission) => global::Android.Host.Device.CheckPermission (permission);
	}
}
