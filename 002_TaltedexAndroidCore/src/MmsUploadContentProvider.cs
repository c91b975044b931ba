/*
 * Counterpart of the download provider for outgoing MMS. Static helpers write files into the
 * cache's MmsUploads folder, and OpenFile hands them out through content URIs as read-only
 * descriptors. Files are named by the URI's last path segment, and the other provider operations
 * return null or zero.
 */
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;

using Java.IO;

namespace Taltedex.Android.Core
{
  [ContentProvider(
    [Authority],
    GrantUriPermissions = true)]
  internal class MmsUploadContentProvider : ContentProvider
  {
    internal const string Authority = "net.ixledex.taltedex.mmsUploads";

    private const string UploadsFolder = "MmsUploads";

    public override bool OnCreate()
    {
      return true;
    }

    public override ParcelFileDescriptor? OpenFile(
      global::Android.Net.Uri uri,
      string? mode)
    {
      var context = Context!;
      var uploadsDirectory = GetMmsUploadsDirectory(context);
      File mmsFile = new(
        uploadsDirectory,
        uri.LastPathSegment!);
      // Opened read-only, so whoever holds the descriptor can read the prepared file but not
      // change it.
      return ParcelFileDescriptor.Open(
        mmsFile,
        ParcelFileMode.ReadOnly);
    }

    private static File GetMmsUploadsDirectory(Context context)
    {
      var directory = new File(
        context.CacheDir!,
        UploadsFolder);
      // The Mkdir result is ignored, so the folder exists after this call whether it was just
      // created or already there.
      directory.Mkdir();
      return directory;
    }

    internal static void WriteMmsUploadFile(
      Context context,
      string fileName,
      byte[] data)
    {
      var directory = GetMmsUploadsDirectory(context);
      File file = new(
        directory,
        fileName);
      // CreateNewFile returns false for an existing file, and FileOutputStream without append
      // truncates it. Writing to an existing name therefore replaces its content.
      file.CreateNewFile();
      using (var stream = new FileOutputStream(file))
      {
        stream.Write(data);
        stream.Close();
      }
    }

    internal static void DeleteMmsUploadFile(
      Context context,
      string fileName)
    {
      var directory = GetMmsUploadsDirectory(context);
      File file = new(
        directory,
        fileName);
      file.Delete();
    }

    /// <summary>
    /// Deletes the MmsUploads folder itself; GetMmsUploadsDirectory creates it again on its next
    /// call if it is gone.
    /// </summary>
    internal static void DeleteAllMmsUploadFiles(Context context)
    {
      var directory = GetMmsUploadsDirectory(context);
      directory.Delete();
    }

    /// <summary>
    /// Only OpenFile is served; these overrides return null or zero.
    /// </summary>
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
