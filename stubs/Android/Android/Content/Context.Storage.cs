// Stand-in for Android.Content.Context's storage members: the app's folders, databases, settings files and content resolver, all under the device's data folder.
using Java.IO;

namespace Android.Content
{
	public abstract partial class Context
	{
		static File Folder (string name)
		{
			var folder = System.IO.Path.Combine (global::Android.Host.Device.DataDirectory, name);
			System.IO.Directory.CreateDirectory (folder);
			return new File (folder);
		}

		public virtual File? FilesDir => Folder ("files");

		public virtual File? CacheDir => Folder ("cache");

		/// <summary>Where a database of that name lives; the folder is made when the database is opened.</summary>
		public virtual File? GetDatabasePath (string name)
			=> new File (System.IO.Path.Combine (global::Android.Host.Device.DataDirectory, "databases", name));

		public virtual ContentResolver? ContentResolver => ContentResolver.Instance;

		public virtual ISharedPreferences? GetSharedPreferences (string? name, FileCreationMode mode)
			=> SharedPreferences.Open (System.IO.Path.Combine (global::Android.Host.Device.DataDirectory, "shared_prefs", name + ".xml"));
	}
}
