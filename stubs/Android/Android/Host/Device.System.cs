// Stand-in for the phone's system services: permission grants, the app's manifest facts, broadcasts, notifications, shortcuts and the hooks other parts of the device set.
using Android.Content.PM;

namespace Android.Host
{
	public static partial class Device
	{
		/// <summary>The permissions the app's manifest requests (its &lt;uses-permission&gt;); the device sets them from the manifest.</summary>
		public static string[] RequestedPermissions { get; set; } = Array.Empty<string> ();

		/// <summary>The app's version, from the manifest's versionName and versionCode.</summary>
		public static string VersionName { get; set; } = "1.0";
		public static long VersionCode { get; set; } = 1;

		/// <summary>The runtime permissions the user has allowed.</summary>
		public static HashSet<string> GrantedPermissions { get; } = new HashSet<string> ();

		/// <summary>
		/// Answers a permission request as a user tapping Allow would: every permission the manifest
		/// requests is granted; one it doesn't request is denied, as Android does without asking.
		/// </summary>
		public static Permission[] GrantPermissions (string[] permissions)
		{
			var results = new Permission [permissions.Length];
			for (int i = 0; i < permissions.Length; i++) {
				var granted = RequestedPermissions.Contains (permissions [i]);
				if (granted)
					GrantedPermissions.Add (permissions [i]);
				results [i] = granted ? Permission.Granted : Permission.Denied;
				Print ($"permission {permissions [i]}: {(granted ? "granted" : "denied")}");
			}
			return results;
		}

		public static Permission CheckPermission (string permission)
			=> GrantedPermissions.Contains (permission) ? Permission.Granted : Permission.Denied;
	}
}
