// Stand-in for the phone's own storage state: its Android ID and what the user allowed the app (permissions, battery exemption), kept in the data folder.
namespace Android.Host
{
	public static partial class Device
	{
		static string AndroidIdFile => System.IO.Path.Combine (DataDirectory, "android_id");

		/// <summary>
		/// The device's id (Settings.Secure.ANDROID_ID): 16 hexadecimal digits made once per data folder
		/// and kept there; setting it plays another device.
		/// </summary>
		public static string AndroidId {
			get {
				if (!System.IO.File.Exists (AndroidIdFile))
					AndroidId = Convert.ToHexString (System.Security.Cryptography.RandomNumberGenerator.GetBytes (8)).ToLowerInvariant ();
				return System.IO.File.ReadAllText (AndroidIdFile);
			}
			set {
				System.IO.Directory.CreateDirectory (DataDirectory);
				System.IO.File.WriteAllText (AndroidIdFile, value);
			}
		}

		static string GrantsFile => System.IO.Path.Combine (DataDirectory, "grants");

		/// <summary>The line of the grants file that stands for the battery exemption; every other line is a granted permission.</summary>
		const string BatteryExemption = "ignore_battery_optimizations";

		/// <summary>Reads back what the user allowed the app on this data folder, as a phone keeps it across restarts.</summary>
		public static void LoadGrants ()
		{
			if (!System.IO.File.Exists (GrantsFile))
				return;
			foreach (var line in System.IO.File.ReadAllLines (GrantsFile))
				if (line == BatteryExemption)
					ignoringBatteryOptimizations = true;
				else
					GrantedPermissions.Add (line);
		}

		static void SaveGrants ()
		{
			System.IO.Directory.CreateDirectory (DataDirectory);
			System.IO.File.WriteAllLines (GrantsFile, ignoringBatteryOptimizations ? GrantedPermissions.Append (BatteryExemption) : GrantedPermissions);
		}
	}
}
