/*
 * Writes an optional diagnostic log file in the cache directory and serves it read-only through a
 * content URI. InsertLog appends entries only when the enable_logging preference is true, and
 * recreates the file once it grows past 1 MB. OpenFile and LogsFileExists read under the same
 * static ReaderWriterLockSlim, so within this process reads do not overlap a write. OpenFile
 * resolves only the URI's last path segment inside the Logs folder. The remaining provider
 * operations are stubs.
 */
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;

using Android.Net;
using Android.OS;
using Android.Content;
using Android.Database;

using AndroidX.Preference;

using Java.IO;
using Java.Util;
using Java.Nio.Charset;

using File = Java.IO.File;

namespace Taltedex.Android.Core.Support
{
    [ContentProvider(new[] { Authority }, GrantUriPermissions = true)]
    class LogsContentProvider : ContentProvider
    {
        internal const String Authority = "net.ixledex.taltedex.logs";
        const String LogsFolder = "Logs";
        internal const String DefaultFileName = "Logs.txt";
        internal const String LogsFileName = DefaultFileName;
        internal static readonly string DefaultUri = "content://net.ixledex.taltedex.logs/" + DefaultFileName;
        internal const String MimeType = "text/plain";
        // 1,048,576 bytes. The size is checked before each write, so the file can pass the limit
        // by one entry before it is reset.
        const long MaxFileSize = 1024 * 1024; // 1MB
        // Static so that provider calls and the static InsertLog share one lock.
        static readonly ReaderWriterLockSlim SyncLock = new ReaderWriterLockSlim();
        internal enum LogType
        {
            Information,
            Warning,
            Error
        }

        public override bool OnCreate()
        {
            return true;
        }
        static File GetLogsDirectory(Context context)
        {
            return new File(context.CacheDir, LogsFolder);
        }
        // Mkdir just returns false when the folder already exists, so this is safe to call before
        // every write.
        static File EnsureLogsDirectory(Context context)
        {
            File logsPath = GetLogsDirectory(context);
            logsPath.Mkdir();

            return logsPath;
        }
        // Only the last path segment is used, so a nested path collapses to a file name in the
        // Logs folder. A missing file, or one outside the folder, yields null rather than an
        // exception.
        public override ParcelFileDescriptor OpenFile(global::Android.Net.Uri uri, String mode)
        {
            File logsDirectory = GetLogsDirectory(Context);
            File file = new File(logsDirectory, uri.LastPathSegment);
            bool isInsideLogsDirectory = IsInsideDirectory(logsDirectory, file);

            SyncLock.EnterReadLock();

            ParcelFileDescriptor parcelFileDescriptor;
            if (isInsideLogsDirectory && file.Exists())
            {
                parcelFileDescriptor = ParcelFileDescriptor.Open(file, ParcelFileMode.ReadOnly);
            }
            else
            {
                parcelFileDescriptor = null;
            }

            SyncLock.ExitReadLock();

            return parcelFileDescriptor;
        }
        static bool IsInsideDirectory(File directory, File file)
        {
            String directoryPath = directory.CanonicalPath;
            String filePath = file.CanonicalPath;

            return filePath.StartsWith(directoryPath + File.Separator, StringComparison.Ordinal);
        }
        internal static bool LogsFileExists(Context context, String fileName = DefaultFileName)
        {
            SyncLock.EnterReadLock();
            bool exists = new File(GetLogsDirectory(context), fileName).Exists();
            SyncLock.ExitReadLock();

            return exists;
        }
        // Each entry is written as a blank line, then the type, then the current UTC time as text,
        // then the content, each on its own line. Failures inside the try are swallowed, and the
        // finally releases the write lock.
        internal static void InsertLog(Context context, LogType logType, String content, String fileName = DefaultFileName)
        {
            try
            {
                SyncLock.EnterWriteLock();

                if (PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean("enable_logging", false))
                {
                    File logsFile = new File(EnsureLogsDirectory(context), fileName);
                    String logsFilePath = logsFile.AbsolutePath;
                    if (!logsFile.Exists())
                    {
                        logsFile.CreateNewFile();
                    }
                    else if (logsFile.Length() > MaxFileSize)
                    {
                        logsFile.Delete();
                        logsFile.CreateNewFile();
                    }

                    // Opens in append mode and writes UTF-8 through a Java buffered writer. The
                    // explicit Close calls flush the text before the using blocks dispose the
                    // objects.
                    using (FileStream fileStream = new FileStream(logsFilePath, FileMode.Append, FileAccess.Write))
                    using (OutputStreamWriter outputStreamWriter = new OutputStreamWriter(fileStream, StandardCharsets.Utf8))
                    using (BufferedWriter bufferedWriter = new BufferedWriter(outputStreamWriter))
                    {
                        bufferedWriter.NewLine();

                        String logTypeString = ToLogString(logType);
                        bufferedWriter.Append(logTypeString);
                        bufferedWriter.NewLine();

                        String dateString = DateTimeOffset.UtcNow.ToString();
                        bufferedWriter.Append(dateString);
                        bufferedWriter.NewLine();

                        bufferedWriter.Append(content);
                        bufferedWriter.NewLine();

                        bufferedWriter.Close();
                        outputStreamWriter.Close();
                        fileStream.Close();
                    }
                }
            }
            catch { }
            finally
            {
                SyncLock.ExitWriteLock();
            }
        }
        // Throws for an undefined enum value; InsertLog's catch then drops that entry.
        static String ToLogString(LogType logType)
        {
            switch (logType)
            {
                case LogType.Information: return "Information";
                case LogType.Warning: return "Warning";
                case LogType.Error: return "Error";
                default: throw new InvalidEnumArgumentException("Invalid log type");
            }
        }
        // Every URI reports text/plain.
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
