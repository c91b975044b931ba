// Stand-in for the update server's side of the phone: the app's sideload manifest address points at a local UpdateServer, and a command publishes a version.
using Taltedex.DeviceProgram.Servers;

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

		partial void InstallUpdates () => Environment.SetEnvironmentVariable ("TALTEDEX_SIDELOAD_MANIFEST_URL", updateServer.ManifestUrl);
	}
}
