/*
 * Shares the app's database files read-only through content URIs; the developer support screen
 * uses this to attach the core database to an email. OpenFile maps the URI path under the
 * package's databases directory and rejects any path that canonicalizes outside it. Query, insert,
 * update and delete are stubs.
 */
using Android.OS;
using Android.Net;
using Android.Content;
using Android.Database;

using String = System.String;

namespace Taltedex.Android.Core.Support
{
    [ContentProvider(new[] { Authority }, GrantUriPermissions = true)]
    class DatabaseContentProvider : ContentProvider
    {
        internal const String Authority = "net.ixledex.taltedex.databases";
        internal const String MimeType = "application/*";

        public override bool OnCreate()
        {
            return true;
        }
        // Example: a URI path of /core.db resolves to the databases directory plus /core.db. A
        // path containing ../ canonicalizes elsewhere and raises FileNotFoundException.
        public override ParcelFileDescriptor OpenFile(global::Android.Net.Uri uri, String mode)
        {
            Java.IO.File databasesDirectory = new Java.IO.File("/data/data/" + Context.PackageName + "/databases");
            Java.IO.File file = new Java.IO.File(databasesDirectory.Path + uri.EncodedPath);
            if (!IsInsideDirectory(databasesDirectory, file))
            {
                throw new Java.IO.FileNotFoundException(uri.ToString());
            }

            return ParcelFileDescriptor.Open(file, ParcelFileMode.ReadOnly);
        }
        // Appending the separator stops a sibling such as databases2 from matching the prefix, and
        // it also rejects the directory itself.
        private static bool IsInsideDirectory(Java.IO.File directory, Java.IO.File file)
        {
            String directoryPath = directory.CanonicalPath;
            String filePath = file.CanonicalPath;

            return filePath.StartsWith(directoryPath + Java.IO.File.Separator, System.StringComparison.Ordinal);
        }
        // Every URI reports the same generic MIME type.
        public override String GetType(global::Android.Net.Uri uri)
        {
            return MimeType;
        }
        public override global::Android.Net.Uri Insert(global::Android.Net.Uri uri, ContentValues values)
        {
            return null;
        }
        public override ICursor Query(global::Android.Net.Uri uri, String[] projection, String selection, String[] selectionArgs, String sortOrder)
        {
            return null;
        }
        public override int Update(global::Android.Net.Uri uri, ContentValues values, String selection, String[] selectionArgs)
        {
            return 0;
        }
        public override int Delete(global::Android.Net.Uri uri, String selection, String[] selectionArgs)
        {
            return 0;
        }
    }
}
