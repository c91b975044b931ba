// Stand-in for Android.Database.Sqlite.SQLiteOpenHelper: opens the app's database file once, creating or upgrading it to the helper's version.
using Android.Content;

namespace Android.Database.Sqlite
{
	public abstract class SQLiteOpenHelper : Java.Lang.Object
	{
		readonly Context? context;
		readonly string? name;
		readonly int version;
		SQLiteDatabase? database;

		protected SQLiteOpenHelper (Context? context, string? name, SQLiteDatabase.ICursorFactory? factory, int version)
		{
			this.context = context;
			this.name = name;
			this.version = version;
		}

		public virtual SQLiteDatabase WritableDatabase => Open ();

		public virtual SQLiteDatabase ReadableDatabase => Open ();

		public abstract void OnCreate (SQLiteDatabase db);

		public abstract void OnUpgrade (SQLiteDatabase db, int oldVersion, int newVersion);

		/// <summary>
		/// Opens the file under the app's databases folder (or memory, without a name); a database of
		/// version 0 is created, an older one upgraded, in one transaction, then stamped with the version.
		/// </summary>
		SQLiteDatabase Open ()
		{
			lock (this) {
				if (database != null)
					return database;
				var path = name == null ? null : context!.GetDatabasePath (name)!.Path;
				if (path != null)
					System.IO.Directory.CreateDirectory (System.IO.Path.GetDirectoryName (path)!);
				var db = new SQLiteDatabase (path);
				var current = db.Version;
				if (current > version)
					throw new InvalidOperationException ($"Can't downgrade database from version {current} to {version}");
				if (current < version) {
					db.BeginTransaction ();
					var successful = false;
					try {
						if (current == 0)
							OnCreate (db);
						else
							OnUpgrade (db, current, version);
						db.Version = version;
						successful = true;
					} finally {
						db.EndTransaction (successful);
					}
				}
				return database = db;
			}
		}
	}
}
