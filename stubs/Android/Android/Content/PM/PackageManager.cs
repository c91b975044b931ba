// Stand-in for Android.Content.PM.PackageManager, PackageInfo and PackageInfoFlags: the installed app's version and requested permissions, from its manifest.
namespace Android.Content.PM
{
	[Flags]
	public enum PackageInfoFlags
	{
		Permissions = 4096,
		MetaData = 128,
	}

	public class PackageManager : Java.Lang.Object
	{
		internal PackageManager () { }

		/// <summary>The app's package info (the device has no other package); requested permissions only when asked for with Permissions.</summary>
		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags)
			=> new PackageInfo (flags.HasFlag (PackageInfoFlags.Permissions) ? global::Android.Host.Device.RequestedPermissions.ToArray () : null);
	}

	public class PackageInfo : Java.Lang.Object
	{
		internal PackageInfo (IList<string>? requestedPermissions) { RequestedPermissions = requestedPermissions; }

		public IList<string>? RequestedPermissions { get; }
		public string VersionName => global::Android.Host.Device.VersionName;
		public long LongVersionCode => global::Android.Host.Device.VersionCode;
	}
}
