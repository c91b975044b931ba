/*
 * Downloads the sideload files as one unique WorkManager job. Progress goes both to a notification
 * and to WorkManager progress Data, which UI reads back through FromData. Enqueue,
 * GetWorkInfosLiveData and Cancel all address the job by WorkName, and the cancel broadcast
 * receiver stops it through Cancel. A run calls Cleanup, dismisses the availability notification
 * and downloads with a progress handler that also turns a worker stop into token cancellation. It
 * ends either with an install-ready notification and success Data holding the manifest at 100
 * percent, or with failure and, unless stopped, an error notification.
 */
using System.Text.Json.Nodes;

using Android.App;
using Android.Content;
using Android.OS;

using AndroidX.Concurrent.Futures;
using AndroidX.Lifecycle;
using AndroidX.Work;

using Google.Common.Util.Concurrent;

using Taltedex.Android.Core.Notifications;

using Java.Lang;
using Java.Util.Concurrent;
using static AndroidX.Concurrent.Futures.CallbackToFutureAdapter;
using CancellationTokenSource = System.Threading.CancellationTokenSource;

namespace Taltedex.Android.Core.Sideload
{
    public class DownloadWorker : Worker
    {
        /// <summary>
        /// Unique work name, so at most one download is queued or running at a time.
        /// </summary>
        internal const string WorkName = "SideloadDownload";

        const string ManifestKey = "Manifest";
        const string ProgressKey = "Progress";

        internal static OperationState Enqueue(Context context)
        {
            var work = new OneTimeWorkRequest.Builder(typeof(DownloadWorker));
            // Expedited while quota allows, otherwise run as ordinary work.
            work.SetExpedited(OutOfQuotaPolicy.RunAsNonExpeditedWorkRequest);
            var workRequest = work.Build();

            // Blocks until the enqueue completes. Under Keep, an existing queued or running
            // download continues and this request is discarded.
            var state = (OperationState)WorkManager.GetInstance(context)
                .EnqueueUniqueWork(WorkName, ExistingWorkPolicy.Keep, workRequest)
                .Result.Get()!;

            return state;
        }

        internal static LiveData GetWorkInfosLiveData(Context context)
        {
            return WorkManager.GetInstance(context)
                .GetWorkInfosForUniqueWorkLiveData(WorkName);
        }

        internal static void Cancel(Context context)
        {
            WorkManager.GetInstance(context)
                .CancelUniqueWork(WorkName);
        }

        public override IListenableFuture ForegroundInfoAsync => GetForegroundInfoAsync();

        public DownloadWorker(Context context, WorkerParameters workerParams) : base(context, workerParams)
        {
        }

        private IListenableFuture GetForegroundInfoAsync()
        {
            return GetFuture(new Resolver(this));
        }

        /// <summary>
        /// Completes immediately, wrapping the download progress notification and its id in
        /// ForegroundInfo.
        /// </summary>
        private class Resolver(DownloadWorker worker) : Java.Lang.Object, IResolver
        {
            public Java.Lang.Object AttachCompleter(CallbackToFutureAdapter.Completer completer)
            {
                var notif = new NotificationsManager(worker.ApplicationContext!);

                var createNotif = notif.CreateSideloadDownloadProgressNotification();
                int id = createNotif.Id;
                Notification? notification = createNotif.Notification;

                var result = new ForegroundInfo(id, notification);
                completer.Set(result);
                return result;
            }
        }

        public override Result DoWork()
        {
            // Cleanup runs before any file is fetched, and the availability notification is
            // dismissed since its download is now under way.
            SideloadContentProvider.Cleanup(ApplicationContext!);

            var notificationsManager = new NotificationsManager(ApplicationContext!);
            notificationsManager.DismissSideloadAvailableNotification();

            var cancellationSource = new CancellationTokenSource();

            // Each progress report first checks IsStopped. A stop cancels the token, and that
            // report is dropped without updating the notification, as is a report that trails
            // behind the end of the download (the token is cancelled then too).
            var handler = new Progress<(SideloadManifest? manifest, int progress)>(progressTuple =>
            {
                if (IsStopped || cancellationSource.IsCancellationRequested)
                {
                    cancellationSource.Cancel();
                    return;
                }

                var (manifest, progress) = progressTuple;

                notificationsManager.ShowSideloadDownloadProgressNotification(manifest, progress);

                // A report may carry no manifest yet; ToData then writes only the progress.
                var data = ToData(manifest, progress);
                // The returned future is not awaited; the progress update is published without
                // blocking the download.
                SetProgressAsync(data);
            });

            // Declared outside the try so the finally block can tell whether a manifest was
            // produced.
            SideloadManifest? manifest = null;
            try
            {
                manifest = SideloadContentProvider.DownloadFiles(ApplicationContext!, handler, cancellationSource.Token);
                if (manifest is null)
                    return Result.InvokeFailure();

                notificationsManager.ShowSideloadInstallReadyNotification(manifest);
                // The success output always reports progress 100 along with the manifest, whatever
                // the last progress report carried.
                var data = ToData(manifest, 100);
                return Result.InvokeSuccess(data);
            }
            catch
            {
                // Any exception, including one raised after a stop, becomes failure; this one-time
                // work is not retried.
                return Result.InvokeFailure();
            }
            finally
            {
                // Whatever the end, the progress notification goes. A failure that is not the
                // user's own cancel (the worker is not stopped) shows the download error.
                cancellationSource.Cancel();
                notificationsManager.DismissSideloadDownloadProgressNotification();
                if (manifest is null && !IsStopped)
                    notificationsManager.ShowSideloadDownloadErrorNotification();
            }
        }

        /// <summary>
        /// The manifest key is left out when manifest is null, while progress is always written, so
        /// FromData returns a null manifest when that key is missing.
        /// </summary>
        private static Data ToData(SideloadManifest? manifest = null, int progress = 0)
        {
            var builder = new Data.Builder();

            if (manifest is not null)
            {
                var manifestRoot = manifest.ToJson();
                builder.PutString(ManifestKey, manifestRoot.ToJsonString());
            }

            builder.PutInt(ProgressKey, progress);

            return builder.Build();
        }

        /// <summary>
        /// A missing progress key reads as 0, while a manifest string that is present but malformed
        /// makes parsing throw.
        /// </summary>
        internal static (SideloadManifest? manifest, int progress) FromData(Data data)
        {
            SideloadManifest? manifest = null;
            var manifestJson = data.GetString(ManifestKey);

            if (manifestJson is not null)
            {
                var manifestRoot = JsonNode.Parse(manifestJson)!.AsObject();

                manifest = new SideloadManifest();
                manifest.FromJson(manifestRoot);
            }

            int progress = data.GetInt(ProgressKey, 0);
            return (manifest, progress);
        }
    }
}
