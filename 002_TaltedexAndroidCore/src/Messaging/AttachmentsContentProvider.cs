using Android.Content;
using Android.Database;
using Android.OS;

using Java.IO;

namespace Taltedex.Android.Core.Messaging
{
  /// <summary>
  /// Keeps the attachments of stored messages as files, one per attachment Location, and serves them
  /// read-only to the viewer the message screen opens, through the URIs it grants.
  /// </summary>
  [ContentProvider(
    [Authority],
    GrantUriPermissions = true)]
  internal class AttachmentsContentProvider : ContentProvider
  {
    internal const string Authority = "net.ixledex.taltedex.messageAttachments";

    private const string AttachmentsFolder = "MessageAttachments";

    public override bool OnCreate()
    {
      return true;
    }

    public override ParcelFileDescriptor? OpenFile(
      global::Android.Net.Uri uri,
      string? mode)
    {
      var context = Context!;
      File attachmentFile = new(
        GetAttachmentsDirectory(context),
        uri.LastPathSegment!);
      return ParcelFileDescriptor.Open(
        attachmentFile,
        ParcelFileMode.ReadOnly);
    }

    /// <summary>
    /// Under the files folder rather than the cache, because the files must last as long as the
    /// messages that name them.
    /// </summary>
    private static File GetAttachmentsDirectory(Context context)
    {
      var directory = new File(
        context.FilesDir!,
        AttachmentsFolder);
      directory.Mkdir();
      return directory;
    }

    internal static void WriteAttachmentFile(
      Context context,
      string fileName,
      byte[] data)
    {
      File file = new(
        GetAttachmentsDirectory(context),
        fileName);
      using (var stream = new FileOutputStream(file))
      {
        stream.Write(data);
        stream.Close();
      }
    }

    /// <summary>
    /// A missing file gives null.
    /// </summary>
    internal static byte[]? ReadAttachmentFile(
      Context context,
      string location)
    {
      File file = new(
        GetAttachmentsDirectory(context),
        location);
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

    internal static void DeleteAttachmentFile(
      Context context,
      string location)
    {
      File file = new(
        GetAttachmentsDirectory(context),
        location);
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
