/*
 * Downloads a sideload manifest (XML) and an APK package into a "Sideload" folder under the app's
 * files directory, and serves that folder through this content provider so the system installer
 * can read the package. FetchManifestXml and DownloadPackage each turn a WebClient async download
 * into a blocking call: the completion handler records a result or error and signals an
 * AutoResetEvent that the caller waits on. DownloadFiles runs the steps in order: fetch and parse
 * the manifest, save it, report it with 0 percent, then download the package from the manifest's
 * app location. LaunchPackageInstallation sends a content URI that OpenFile maps back to a file in
 * the same folder. Cleanup removes both files.
 */
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Java.IO;

using JavaFile = Java.IO.File;
using Uri = Android.Net.Uri;

namespace Taltedex.Android.Core.Sideload;

/// <summary>
/// The authority here must equal the Authority constant, because GetPackageFileUri builds the
/// install URI from that constant. GrantUriPermissions allows the per-intent read grant used in
/// LaunchInstaller.
/// </summary>
[ContentProvider(new string[] { "net.ixledex.taltedex.sideload" }, GrantUriPermissions = true)]
internal class SideloadContentProvider : ContentProvider
{
    private const string Authority = "net.ixledex.taltedex.sideload";

    private const string SideloadFolder = "Sideload";
    private const string ManifestFileName = "Manifest.xml";
    private const string PackageFileName = "Package.apk";

    private const string PackageFileMimeType = "application/vnd.android.package-archive";

    public override bool OnCreate() => true;

    // Builds the path without creating the folder, so OpenFile never creates it.
    private static JavaFile GetSideloadDirectory(Context context) => new(context.FilesDir, SideloadFolder);

    private static JavaFile EnsureSideloadDirectory(Context context)
    {
        var directory = GetSideloadDirectory(context);
        // Mkdir's result is ignored, so a folder that already exists is fine.
        directory.Mkdir();

        return directory;
    }

    // Downloads and parses the manifest without saving it to disk.
    internal static SideloadManifest FetchManifest(Context context, IProgress<int> progress, CancellationToken cancellationToken)
    {
        var manifestXml = FetchManifestXml(context, progress, cancellationToken);

        var manifest = new SideloadManifest();
        manifest.Load(manifestXml);

        return manifest;
    }

    private static JavaFile GetManifestFile(Context context) => new(EnsureSideloadDirectory(context), ManifestFileName);

    private static JavaFile GetPackageFile(Context context) => new(EnsureSideloadDirectory(context), PackageFileName);

    internal static SideloadManifest? DownloadFiles(Context context,
                                                    IProgress<(SideloadManifest Manifest, int DownloadProgress)> progress,
                                                    CancellationToken cancellationToken)
    {
        // This Progress has no handler, so manifest percentages are dropped and the caller only
        // sees package progress.
        var manifestProgress = new Progress<int>();
        var manifestXml = FetchManifestXml(context, manifestProgress, cancellationToken);

        var manifest = new SideloadManifest();
        manifest.Load(manifestXml);

        var manifestFile = GetManifestFile(context);
        // The manifest is saved before the package download, so it stays on disk even if that
        // download fails or is cancelled.
        manifestXml.Save(manifestFile.AbsolutePath);

        // The caller gets the manifest, at 0 percent, before any package bytes arrive.
        progress.Report((manifest, 0));

        var packageFile = GetPackageFile(context);
        var packageProgress = new Progress<int>(packageProgress => progress.Report((manifest, packageProgress)));

        // A cancelled download returns null, while other failures throw from DownloadPackage.
        var downloaded = DownloadPackage(manifest.App!.Location!, packageFile, packageProgress, cancellationToken);
        return downloaded ? manifest : null;
    }

    private static XDocument FetchManifestXml(Context context, IProgress<int> progress, CancellationToken cancellationToken)
    {
        using var client = new WebClient();
        using var downloadCompleted = new AutoResetEvent(false);

        Exception? error = null;
        XDocument? manifestXml = null;

        client.DownloadProgressChanged += (sender, eventArgs) =>
        {
            // Cancellation is only checked when a progress event fires.
            if (cancellationToken.IsCancellationRequested)
            {
                client.CancelAsync();
                return;
            }

            progress.Report(eventArgs.ProgressPercentage);
        };

        client.DownloadDataCompleted += (e, args) =>
        {
            if (args.Error is Exception exception)
            {
                // A cancelled request is not recorded as an error, so manifestXml stays null and
                // the method later throws OperationCanceledException.
                if (!(exception is WebException webException && webException.Status is
                          WebExceptionStatus.RequestCanceled))
                {
                    error = exception;
                }
            }
            else
            {
                try
                {
                    var data = args.Result;
                    // A parse failure is stored rather than thrown, so the waiting caller rethrows
                    // it on its own thread.
                    var xml = XDocument.Parse(Encoding.UTF8.GetString(data));

                    manifestXml = xml;
                }
                catch (Exception parseException)
                {
                    error = parseException;
                }
            }

            // Set runs on every path through the handler, so WaitOne returns once the download
            // completes, fails or is cancelled.
            downloadCompleted.Set();
        };

        var manifestUri = new System.Uri(Miscellaneous.GetSideloadHandler(context).SideloadManifestUrl);
        client.DownloadDataAsync(manifestUri);

        downloadCompleted.WaitOne();

        if (error != null)
            throw error;

        // A null result with no error can only mean the request was cancelled.
        if (manifestXml == null)
            throw new OperationCanceledException(cancellationToken);

        return manifestXml;
    }

    private static bool DownloadPackage(string fromLocation, JavaFile intoFile, IProgress<int> progress, CancellationToken cancellationToken)
    {
        using var client = new WebClient();
        using var downloadCompleted = new AutoResetEvent(false);

        Exception? error = null;
        var downloaded = false;

        client.DownloadProgressChanged += (sender, eventArgs) =>
        {
            if (cancellationToken.IsCancellationRequested)
            {
                client.CancelAsync();
                return;
            }

            progress.Report(eventArgs.ProgressPercentage);
        };

        client.DownloadFileCompleted += (e, args) =>
        {
            if (args.Error is Exception exception)
            {
                // The same rule applies here: cancellation is not an error and leaves downloaded
                // false.
                if (!(exception is WebException webException && webException.Status is
                          WebExceptionStatus.RequestCanceled))
                {
                    error = exception;
                }
            }
            else
            {
                downloaded = true;
            }

            downloadCompleted.Set();
        };

        var sourceUri = new System.Uri(fromLocation);
        // The package is written straight to Package.apk in the Sideload folder.
        client.DownloadFileAsync(sourceUri, intoFile.AbsolutePath);

        downloadCompleted.WaitOne();

        if (error != null)
            throw error;

        return downloaded;
    }

    // The last path segment is the package file name, which OpenFile resolves inside the Sideload
    // folder.
    private static Uri GetPackageFileUri() => Uri.Parse($"content://{Authority}/{PackageFileName}")!;

    internal static void LaunchPackageInstallation(Context context)
    {
        var uri = GetPackageFileUri();
        LaunchInstaller(context, uri);
    }

    private static void LaunchInstaller(Context context, Uri uri)
    {
        var installIntent = new Intent(Intent.ActionView);
        installIntent.SetDataAndType(uri, PackageFileMimeType);
        // GrantReadUriPermission lets the installer open the URI through OpenFile. NewTask is
        // needed when the context is not an Activity.
        installIntent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.ClearTask | ActivityFlags.NewTask);

        context.StartActivity(installIntent);
    }

    // Only the last path segment is used, so any URI under this authority maps to a file directly
    // in the Sideload folder. The file is opened read-only whatever mode is requested.
    public override ParcelFileDescriptor? OpenFile(Uri uri, string mode)
    {
        var directory = GetSideloadDirectory(Context!)!;
        var file = new JavaFile(directory, uri.LastPathSegment!);

        var parcelPermissions = ParcelFileMode.ReadOnly;
        var descriptor = ParcelFileDescriptor.Open(file, parcelPermissions)!;

        return descriptor;
    }

    // Both getters call EnsureSideloadDirectory, so Cleanup creates the folder if it is missing.
    // Deleting a file that does not exist just returns false.
    internal static void Cleanup(Context context)
    {
        var manifestFile = GetManifestFile(context);
        var packageFile = GetPackageFile(context);

        manifestFile.Delete();
        packageFile.Delete();
    }

    // The remaining provider operations do nothing. The package MIME type is set on the install
    // intent instead of coming from here.
    public override string? GetType(Uri uri) => null;

    public override Uri? Insert(Uri uri, ContentValues? values) => null;

    public override ICursor? Query(Uri uri, string[]? projection, string? selection, string[]? selectionArgs, string? sortOrder)
        => null;

    public override int Update(Uri uri, ContentValues? values, string? selection, string[]? selectionArgs) => 0;

    public override int Delete(Uri uri, string? selection, string[]? selectionArgs) => 0;
}
