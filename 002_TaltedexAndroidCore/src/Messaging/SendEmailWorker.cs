/*
 * Schedules and runs e-mail forwarding as WorkManager jobs, one unique job per message and
 * recipient. Enqueue and GetWorkInfosLiveData derive the same unique work name from the message
 * ID, contact ID and resource, so callers can observe the job they queued. DoWork reads those
 * three values back from the input data and runs SendEmailProcessor. It maps the processor's
 * retriable and permanent exceptions to retry and failure results.
 */
using Android.Content;
using AndroidX.Work;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using System.Collections.Concurrent;

namespace Taltedex.Android.Core.Messaging
{
    public class SendEmailWorker : SendMessageWorker
    {
        private const string WorkNameFormat = "SendEmail: {0}, {1}, {2}";

        public SendEmailWorker(Context context, WorkerParameters workerParams)
            : base(context, workerParams)
        {
        }

        internal static OperationState Enqueue(Context context, Message message, Message.EmailRecipient recipient)
        {
            long messageId = message.Id!.Value;
            long? contactId = recipient.Contact.ContactId!;
            string contactResource = recipient.Contact.Resource;

            var workRequestBuilder = new OneTimeWorkRequest.Builder(typeof(SendEmailWorker));
            // Asks for expedited execution, and lets the job run as ordinary work when the
            // expedited quota is used up instead of dropping it.
            workRequestBuilder.SetExpedited(OutOfQuotaPolicy.RunAsNonExpeditedWorkRequest);
            workRequestBuilder.SetConstraints(
                new Constraints.Builder()
                    .SetRequiredNetworkType(NetworkType.Connected)!
                .Build());
            workRequestBuilder.SetInputData(ToData(messageId, contactId, contactResource));
            OneTimeWorkRequest workRequest = workRequestBuilder.Build();
            WorkManager workManager = WorkManager.GetInstance(context)!;
            string workName = GetWorkName(messageId, contactId, contactResource);
            // Keep leaves a pending or running job with the same name in place, so queuing the
            // same recipient again meanwhile adds no second send; Get blocks the caller until
            // WorkManager has recorded the request.
            return (OperationState)workManager.EnqueueUniqueWork(workName, ExistingWorkPolicy.Keep!, workRequest)!.Result!.Get()!;
        }

        internal static AndroidX.Lifecycle.LiveData GetWorkInfosLiveData(Context context, Message message, Message.EmailRecipient recipient)
        {
            long messageId = message.Id!.Value;
            long? contactId = recipient.Contact.ContactId!;
            string contactResource = recipient.Contact.Resource;
            WorkManager workManager = WorkManager.GetInstance(context)!;
            string workName = GetWorkName(messageId, contactId, contactResource);
            // Uses the same name as Enqueue, so the LiveData tracks the job queued for this
            // message and recipient.
            return workManager.GetWorkInfosForUniqueWorkLiveData(workName);
        }

        private static string GetWorkName(long messageId, long? contactId, string? contactResource)
        {
            return string.Format(WorkNameFormat, messageId, contactId, contactResource);
        }

        /// <summary>
        /// Exceptions other than the two failure types are not caught here and propagate out of
        /// DoWork.
        /// </summary>
        public override ListenableWorker.Result DoWork()
        {
            (long messageId, long? contactId, string? contactResource) = FromData(InputData);

            var processor = new SendEmailProcessor(ApplicationContext!, messageId, contactId, contactResource);

            try
            {
                processor.Process();

                return ListenableWorker.Result.InvokeSuccess();
            }
            catch (RetriableFailException exc)
            {
                LogsContentProvider.InsertLog(ApplicationContext!, LogsContentProvider.LogType.Warning, $"Retriable error sending E-mail: {exc.Message}", "Logs.txt");

                return ListenableWorker.Result.InvokeRetry();
            }
            catch (PermanentFailException exc)
            {
                LogsContentProvider.InsertLog(ApplicationContext!, LogsContentProvider.LogType.Warning, $"Permanent error sending E-mail: {exc.Message}", "Logs.txt");

                return ListenableWorker.Result.InvokeFailure();
            }
        }
    }
}
