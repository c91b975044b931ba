// Stand-in for the phone's own storage state: its Android ID, kept in the data folder.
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
	}
}
