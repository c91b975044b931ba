// Stand-in for the update server's side of the phone: the app's sideload manifest address points at a local UpdateServer, and a command publishes a version.
using Android.App;
using Android.Content;
using Taltedex.DeviceProgram.Servers;
using AndroidDevice = Android.Host.Device;

namespace Taltedex.DeviceProgram
{
	public sealed partial class Phone
	{
		readonly UpdateServer updateServer = new UpdateServer ();

		/// <summary>update &lt;version&gt; [minimum api level] [package file]: the server announces that version (minimum API level 26 unless given) and serves the file (an empty package unless given).</summary>
		partial void AddUpdateCommands ()
		{
			updateServer.Start ();
			commands ["update"] = a => {
				var apiLevel = a.Length > 2 && int.TryParse (a [2], out var level) ? level : 26;
				var file = a.Skip (2).FirstOrDefault (w => !int.TryParse (w, out _));
				updateServer.SetPackage (file == null ? Array.Empty<byte> () : File.ReadAllBytes (file), int.Parse (a [1]), a [1] + ".0", apiLevel, $"Version {a [1]}.");
				output ($"update server: version {a [1]}, minimum API level {apiLevel}");
			};
		}

		partial void InstallUpdates ()
		{
			Environment.SetEnvironmentVariable ("TALTEDEX_SIDELOAD_MANIFEST_URL", updateServer.ManifestUrl);
			var otherApp = AndroidDevice.OtherApp;
			AndroidDevice.OtherApp = intent => intent.Type == "application/vnd.android.package-archive" ? InstallPackage (intent) : otherApp?.Invoke (intent);
		}

		/// <summary>The package installer: reads the package through the address the app gave it, and says what it got.</summary>
		(Result Code, Intent? Data)? InstallPackage (Intent intent)
		{
			using var package = AndroidDevice.Application.ContentResolver!.OpenInputStream (intent.Data!)!;
			using var bytes = new MemoryStream ();
			package.CopyTo (bytes);
			output ($"package installer: {intent.Data} ({bytes.Length} bytes)");
			return null;
		}
	}
}
