// Stand-in for Java.IO.File: a path on the device's disk, the app's /data/data/<package> being the device's data folder.
namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		const string AppDataFolders = "/data/data/";

		public File (string pathname)
		{
			var appFolder = AppDataFolders + global::Android.Host.Device.PackageName;
			if (pathname == appFolder || pathname.StartsWith (appFolder + "/", StringComparison.Ordinal))
				pathname = global::Android.Host.Device.DataDirectory + pathname.Substring (appFolder.Length);
			Path = pathname;
		}

		public File (File parent, string child)
		{
			Path = System.IO.Path.Combine (parent.Path, child);
		}

		public static string Separator => "/";

		public string Path { get; }

		public string AbsolutePath => System.IO.Path.GetFullPath (Path);

		public string CanonicalPath => System.IO.Path.GetFullPath (Path);

		public bool Exists () => System.IO.File.Exists (Path) || System.IO.Directory.Exists (Path);

		public long Length () => System.IO.File.Exists (Path) ? new System.IO.FileInfo (Path).Length : 0;

		/// <summary>Creates the folder if its parent exists and nothing is there yet.</summary>
		public bool Mkdir ()
		{
			var parent = System.IO.Path.GetDirectoryName (AbsolutePath);
			if (Exists () || parent == null || !System.IO.Directory.Exists (parent))
				return false;
			System.IO.Directory.CreateDirectory (Path);
			return true;
		}

		/// <summary>Creates an empty file if none is there; the parent folder must exist.</summary>
		public bool CreateNewFile ()
		{
			if (Exists ())
				return false;
			using (new System.IO.FileStream (Path, System.IO.FileMode.CreateNew)) { }
			return true;
		}

		/// <summary>Deletes a file or an empty folder.</summary>
		public bool Delete ()
		{
			if (System.IO.File.Exists (Path)) {
				System.IO.File.Delete (Path);
				return true;
			}
			if (!System.IO.Directory.Exists (Path) || System.IO.Directory.EnumerateFileSystemEntries (Path).Any ())
				return false;
			System.IO.Directory.Delete (Path);
			return true;
		}

		public override string ToString () => Path;
	}
}
