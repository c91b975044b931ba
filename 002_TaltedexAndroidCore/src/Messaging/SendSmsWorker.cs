using Android.Content;

using AndroidX.Lifecycle;
using AndroidX.Work;

using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;

using Java.Util.Concurrent;
using XResult = AndroidX.Work.ListenableWorker.Result;

namespace Taltedex.Android.Core.Messaging;

public class SendSmsWorker : SendMessageWorker
{
    private const string WorkNameFormat = "SendSms: {0}, {1}, {2}";

    public SendSmsWorker(Context context, WorkerParameters workerParams)
        : base(context, workerParams)
    {
    }

    /// <summary>
    /// Enqueues one send per message and recipient, and blocks until WorkManager reports the
    /// enqueue operation state.
    /// </summary>
    internal static OperationState Enqueue(Context context, Message message, Message.SmsRecipient recipient)
    {
        (long messageId, long? contactId, string contactResource) = (message.Id!.Value, recipient.Contact.ContactId, recipient.Contact.Resource!);
        OneTimeWorkRequest.Builder workRequestBuilder = new OneTimeWorkRequest.Builder(typeof(SendSmsWorker));
        // Expedited when quota allows; otherwise the request still runs as ordinary work instead
        // of being rejected.
        workRequestBuilder.SetExpedited(OutOfQuotaPolicy.RunAsNonExpeditedWorkRequest);
        Data data = SendMessageWorker.ToData(messageId, contactId, contactResource);
        workRequestBuilder.SetInputData(data);
        OneTimeWorkRequest workRequest = workRequestBuilder.Build();
        WorkManager workManager = WorkManager.GetInstance(context);
        // The work name is unique per message, contact ID and resource, so a recipient never has
        // two sends queued at once.
        string workName = GetWorkName(messageId, contactId, contactResource);
        // Keep leaves an existing pending or running send for the same name in place and drops
        // this request.
        IFuture operationFuture = (IFuture)workManager.EnqueueUniqueWork(workName, ExistingWorkPolicy.Keep, workRequest).Result;

        return (OperationState)operationFuture.Get()!;
    }

    /// <summary>
    /// Observers see the work for the same unique name that Enqueue uses, so the two must build it
    /// identically.
    /// </summary>
    internal static LiveData GetWorkInfosLiveData(Context context, Message message, Message.SmsRecipient recipient)
    {
        (long messageId, long? contactId, string contactResource) = (message.Id!.Value, recipient.Contact.ContactId, recipient.Contact.Resource!);
        WorkManager workManager = WorkManager.GetInstance(context);
        string workName = GetWorkName(messageId, contactId, contactResource);

        return workManager.GetWorkInfosForUniqueWorkLiveData(workName);
    }

    /// <summary>
    /// A null contact ID formats as empty, e.g. "SendSms: 7, , +15551234".
    /// </summary>
    private static string GetWorkName(long messageId, long? contactId, string contactResource)
    {
        return string.Format(WorkNameFormat, messageId, contactId, contactResource);
    }

    /// <summary>
    /// Retriable failures let WorkManager reschedule with backoff; permanent ones end the work so
    /// it is not retried.
    /// </summary>
    public override XResult DoWork()
    {
        (long messageId, long? contactId, string contactResource) = SendMessageWorker.FromData(InputData);
        using SendSmsProcessor processor = new SendSmsProcessor(ApplicationContext!, messageId, contactId, contactResource);

        try
        {
            processor.Process();
            return XResult.InvokeSuccess();
        }
        catch (RetriableFailException e)
        {
            LogsContentProvider.InsertLog(ApplicationContext!, LogsContentProvider.LogType.Warning, "Retriable error sending SMS: " + e.Message, "Logs.txt");
            return XResult.InvokeRetry();
        }
        catch (PermanentFailException e)
        {
            LogsContentProvider.InsertLog(ApplicationContext!, LogsContentProvider.LogType.Warning, "Permanent error sending SMS: " + e.Message, "Logs.txt");
            return XResult.InvokeFailure();
        }
    }
}
