/*
 * Checks whether a newer sideload build can be installed, either once on demand (Expedited) or
 * weekly in the background (Periodic). Static helpers enqueue or cancel each kind as unique
 * WorkManager work under its own name, and the Keep policy leaves an existing queued or running
 * job in place. A run dismisses earlier sideload notifications, calls Cleanup, fetches the
 * manifest and compares it with the installed package. When a build is available it shows a
 * notification, then returns the verdict as output Data, which FromData decodes for callers
 * watching the expedited LiveData. The two subclasses differ only in what an exception returns.
 */
using System.Text.Json.Nodes;

using Android.App;
using Android.Content;
using Android.Content.PM;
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
    /// <summary>
    /// Subclasses supply only ErrorResult. Scheduling, the foreground notification and the check
    /// itself are shared.
    /// </summary>
    public abstract class CheckDownloadAvailableWorker : Worker
    {
        const string ExpeditedWorkName = "ExpeditedSideloadCheck";
        const string PeriodicWorkName = "PeriodicSideloadCheck";

        /// <summary>
        /// Weekly repeat interval in milliseconds: 7 × 24 × 3,600,000 = 604,800,000, which still
        /// fits in an int.
        /// </summary>
        const int PeriodicInterval = 604_800_000; // 7d
        /// <summary>
        /// Flex window of one day, so each run may fall in the last day of its seven-day period.
        /// </summary>
        const int PeriodicFlexibility = 86_400_000; // 1d

        /// <summary>
        /// Output Data keys; ToData writes and FromData reads these same three.
        /// </summary>
        const string IsDownloadAvailableKey = "IsDownloadAvailable";
        const string LocalVersionNumberKey = "LocalVersionNumber";
        const string ManifestKey = "Manifest";

        public class Expedited : CheckDownloadAvailableWorker
        {
            /// <summary>
            /// A one-shot check that throws is marked failed rather than retried.
            /// </summary>
            protected override Result ErrorResult => Result.InvokeFailure();

            public Expedited(Context context, WorkerParameters workerParams) : base(context, workerParams)
            {
            }
        }

        public class Periodic : CheckDownloadAvailableWorker
        {
            /// <summary>
            /// A background check that throws asks WorkManager to retry it with backoff instead of
            /// failing.
            /// </summary>
            protected override Result ErrorResult => Result.InvokeRetry();

            public Periodic(Context context, WorkerParameters workerParams) : base(context, workerParams)
            {
            }
        }

        internal static OperationState EnqueueExpedited(Context context)
        {
            var work = new OneTimeWorkRequest.Builder(typeof(Expedited));
            // Expedited when quota allows; once the app's expedited quota is used up, it runs as
            // ordinary work instead of being rejected.
            work.SetExpedited(OutOfQuotaPolicy.RunAsNonExpeditedWorkRequest);
            var workRequest = work.Build();

            // Blocks until the enqueue operation finishes and returns its final state. Under Keep,
            // a check already pending or running under this name stays and the new request is
            // dropped.
            var state = (OperationState)WorkManager.GetInstance(context)
                .EnqueueUniqueWork(ExpeditedWorkName, ExistingWorkPolicy.Keep, workRequest)
                .Result.Get()!;

            return state;
        }

        /// <summary>
        /// Lets UI observe the expedited check's state and, once it succeeds, read its output Data
        /// through FromData.
        /// </summary>
        internal static LiveData GetExpeditedWorkInfosLiveData(Context context)
        {
            return WorkManager.GetInstance(context)
                .GetWorkInfosForUniqueWorkLiveData(ExpeditedWorkName);
        }

        internal static void CancelExpedited(Context context)
        {
            WorkManager.GetInstance(context)
                .CancelUniqueWork(ExpeditedWorkName);
        }

        internal static OperationState EnqueuePeriodic(Context context)
        {
            var work = new PeriodicWorkRequest.Builder(typeof(Periodic), PeriodicInterval, TimeUnit.Milliseconds!, PeriodicFlexibility, TimeUnit.Milliseconds!);

            // The periodic check runs only with a connected network and a battery that is not low.
            var constraints = new Constraints.Builder();
            constraints.SetRequiresBatteryNotLow(true);
            constraints.SetRequiredNetworkType(NetworkType.Connected!);

            work.SetConstraints(constraints.Build());

            var workRequest = work.Build();

            // Keep means repeated calls neither replace an existing schedule nor restart its
            // timer.
            var state = (OperationState)WorkManager.GetInstance(context)
                .EnqueueUniquePeriodicWork(PeriodicWorkName, ExistingPeriodicWorkPolicy.Keep, workRequest)
                .Result.Get()!;

            return state;
        }

        internal static void CancelPeriodic(Context context)
        {
            WorkManager.GetInstance(context)
                .CancelUniqueWork(PeriodicWorkName);
        }

        /// <summary>
        /// WorkManager asks for this when the work must run in the foreground, for example
        /// expedited work on older Android versions.
        /// </summary>
        public override IListenableFuture ForegroundInfoAsync => GetForegroundInfoAsync();

        protected CheckDownloadAvailableWorker(Context context, WorkerParameters workerParams) : base(context, workerParams)
        {
        }

        private IListenableFuture GetForegroundInfoAsync()
        {
            return GetFuture(new Resolver(this));
        }

        /// <summary>
        /// Completes the future at once with a ForegroundInfo built from the checking notification
        /// and the id that NotificationsManager returns.
        /// </summary>
        private class Resolver(CheckDownloadAvailableWorker worker) : Java.Lang.Object, IResolver
        {
            public Java.Lang.Object AttachCompleter(CallbackToFutureAdapter.Completer completer)
            {
                var notif = new NotificationsManager(worker.ApplicationContext!);

                var createNotif = notif.CreateSideloadCheckingNotification();
                int id = createNotif.Id;
                Notification? notification = createNotif.Notification;

                var result = new ForegroundInfo(id, notification);
                completer.Set(result);
                return result;
            }
        }

        protected abstract Result ErrorResult { get; }

        public override Result DoWork()
        {
            // Sideload notifications left by an earlier check or download are dismissed, and
            // Cleanup runs, before the fetch starts.
            var notificationsManager = new NotificationsManager(ApplicationContext!);
            notificationsManager.DismissSideloadAvailableNotification();
            notificationsManager.DismissSideloadDownloadProgressNotification();
            notificationsManager.DismissSideloadDownloadStatusNotification();

            SideloadContentProvider.Cleanup(ApplicationContext!);

            try
            {
                var cancellationSource = new CancellationTokenSource();

                // The progress value is ignored. Each report only serves as a point where a stop
                // requested by WorkManager becomes cancellation of the fetch.
                var handler = new Progress<int>(progress =>
                {
                    if (IsStopped)
                        cancellationSource.Cancel();
                });

                SideloadManifest? manifest = SideloadContentProvider.FetchManifest(ApplicationContext!, handler, cancellationSource.Token);
                // A null manifest fails for both subclasses; only exceptions go through
                // ErrorResult.
                if (manifest is null)
                    return Result.InvokeFailure();

                var data = OnFetchManifestSuccess(manifest);
                return Result.InvokeSuccess(data);
            }
            catch
            {
                // Any exception from the fetch or the version comparison yields ErrorResult:
                // failure for Expedited, retry for Periodic.
                return ErrorResult;
            }
        }

        private Data OnFetchManifestSuccess(SideloadManifest manifest)
        {
            var packageManager = ApplicationContext!.PackageManager!;
            string packageName = ApplicationContext.PackageName!;

            var packageInfo = packageManager.GetPackageInfo(packageName, PackageInfoFlags.MetaData)!;
            long localVersionNumber = packageInfo.LongVersionCode;

            var appInfo = manifest.App!;
            // True only when the manifest's version is strictly greater than the installed
            // LongVersionCode and the device meets the minimum API level. For example, installed
            // 41 with manifest 42 and minimum 26 on API 33 gives true, while installed 42 gives
            // false.
            bool isDownloadAvailable = localVersionNumber < appInfo.VersionNumber && Build.VERSION.SdkInt >= (BuildVersionCodes)appInfo.MinimumApiLevelRequired;

            if (isDownloadAvailable)
            {
                var notificationsManager = new NotificationsManager(ApplicationContext);
                notificationsManager.ShowSideloadAvailableNotification(manifest);
            }

            return ToData(isDownloadAvailable, localVersionNumber, manifest);
        }

        /// <summary>
        /// The whole manifest is stored as a JSON string so FromData can rebuild it from the
        /// output.
        /// </summary>
        private static Data ToData(bool isDownloadAvailable, long localVersionNumber, SideloadManifest manifest)
        {
            var builder = new Data.Builder();
            builder.PutBoolean(IsDownloadAvailableKey, isDownloadAvailable);
            builder.PutLong(LocalVersionNumberKey, localVersionNumber);
            var manifestRoot = manifest.ToJson();
            builder.PutString(ManifestKey, manifestRoot.ToJsonString());
            return builder.Build();
        }

        /// <summary>
        /// Inverse of ToData. A missing flag or version reads as false or 0, but the manifest
        /// string must be present and valid JSON, otherwise parsing throws.
        /// </summary>
        internal static (bool IsDownloadAvailable, long LocalVersionNumber, SideloadManifest manifest) FromData(Data data)
        {
            bool isDownloadAvailable = data.GetBoolean(IsDownloadAvailableKey, false);
            long localVersionNumber = data.GetLong(LocalVersionNumberKey, 0);

            var manifestRoot = JsonNode.Parse(data.GetString(ManifestKey)!)!.AsObject();

            var manifest = new SideloadManifest();
            manifest.FromJson(manifestRoot);

            return (isDownloadAvailable, localVersionNumber, manifest);
        }
    }
}
