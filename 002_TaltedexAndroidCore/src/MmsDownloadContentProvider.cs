/*
 * Serves files in the app cache's MmsDownloads folder through content URIs, handing out only
 * write-only descriptors. App code then reads and deletes the same file by name with the static
 * helpers. The file name is the URI's last path segment. Every other provider operation returns
 * null or zero.
 */
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;

using Java.IO;

namespace Taltedex.Android.Core
{
  /// <summary>
  /// GrantUriPermissions lets this provider's URIs be shared through per-URI permission grants.
  /// </summary>
  [ContentProvider(
    [Authority],
    GrantUriPermissions = true)]
  internal class MmsDownloadContentProvider : ContentProvider
  {
    internal const string Authority = "net.ixledex.taltedex.mmsDownloads";

    private const string DownloadsFolder = "MmsDownloads";

    public override bool OnCreate()
    {
      return true;
    }

    public override ParcelFileDescriptor? OpenFile(
      global::Android.Net.Uri uri,
      string? mode)
    {
      var context = Context!;
      var downloadsDirectory = GetMmsDownloadsDirectory(context);
      File mmsFile = new(
        downloadsDirectory,
        uri.LastPathSegment!);
      // Every open creates the file if absent and truncates it otherwise, whatever mode is passed.
      return ParcelFileDescriptor.Open(
        mmsFile,
        ParcelFileMode.WriteOnly | ParcelFileMode.Truncate | ParcelFileMode.Create);
    }

    private static File GetMmsDownloadsDirectory(Context context)
    {
      var directory = new File(
        context.CacheDir!,
        DownloadsFolder);
      // Mkdir returns false when the folder already exists and that result is ignored, so every
      // helper can call this before touching a file.
      directory.Mkdir();
      return directory;
    }

    internal static byte[]? ReadMmsDownloadFile(
      Context context,
      string fileName)
    {
      var directory = GetMmsDownloadsDirectory(context);
      File file = new(
        directory,
        fileName);
      // A file that is not there yields null; otherwise the buffer is sized to the file's current
      // length.
      if (!file.Exists())
      {
        return null;
      }
      var data = new byte[file.Length()];
      using (var stream = new FileInputStream(file))
      {
        stream.Read(data);
        stream.Close();
      }
      return data;
    }

    internal static void DeleteMmsDownloadFile(
      Context context,
      string fileName)
    {
      var directory = GetMmsDownloadsDirectory(context);
      File file = new(
        directory,
        fileName);
      // Deleting a file that is not there just returns false, which is ignored.
      file.Delete();
    }

    public override string? GetType(global::Android.Net.Uri uri)
    {
      return null;
    }

    public override global::Android.Net.Uri? Insert(
      global::Android.Net.Uri uri,
      ContentValues? values)
    {
      return null;
    }

    public override ICursor? Query(
      global::Android.Net.Uri uri,
      string[]? projection,
      string? selection,
      string[]? selectionArgs,
      string? sortOrder)
    {
      return null;
    }

    public override int Update(
      global::Android.Net.Uri uri,
      ContentValues? values,
      string? selection,
      string[]? selectionArgs)
    {
      return default;
    }

    public override int Delete(
      global::Android.Net.Uri uri,
      string? selection,
      string[]? selectionArgs)
    {
      return default;
    }
  }
}
