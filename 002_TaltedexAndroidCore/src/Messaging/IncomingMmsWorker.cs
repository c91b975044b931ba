using Android.Content;
using AndroidX.Work;
using static Taltedex.Android.Core.Support.LogsContentProvider;

namespace Taltedex.Android.Core.Messaging;

public sealed class IncomingMmsWorker(Context context, WorkerParameters workerParams) : IncomingBroadcastWorker(context, workerParams)
{
    internal static void Enqueue(Context context, Intent mmsIntent, int? incomingSubscriptionId, long receivedAt)
    {
        InsertLog(context, LogType.Information, "Enqueuing incoming MMS work.", LogsFileName);

        var data = ToData(mmsIntent, incomingSubscriptionId, receivedAt);
        var workRequestBuilder = new OneTimeWorkRequest.Builder(typeof(IncomingMmsWorker));
        // If the expedited quota is used up, the work still runs, just as normal background work.
        workRequestBuilder.SetExpedited(OutOfQuotaPolicy.RunAsNonExpeditedWorkRequest);
        workRequestBuilder.SetInputData(data);
        var workRequest = workRequestBuilder.Build()!;
        var workManager = WorkManager.GetInstance(context)!;
        workManager.Enqueue(workRequest);
    }

    /// <summary>
    /// Runs on the worker's background thread and rebuilds the event from the input data saved at
    /// enqueue time.
    /// </summary>
    internal override Storage.Message[] Process()
    {
        var incomingMmsEvent = ToIncomingMmsEvent(InputData);
        var incomingMmsProcessor = new IncomingMmsProcessor(ApplicationContext!);
        return incomingMmsProcessor.Process(incomingMmsEvent);
    }

    static Data ToData(Intent mmsIntent, int? incomingSubscriptionId, long receivedAt)
    {
        var builder = ToDataBuilder(incomingSubscriptionId, receivedAt);
        // The raw PDU comes from the broadcast's "data" extra and is passed to the worker under
        // "PduData".
        var pduData = mmsIntent.GetByteArrayExtra("data");
        builder.PutByteArray("PduData", pduData);
        return builder.Build()!;
    }

    IncomingMmsEvent ToIncomingMmsEvent(Data data)
    {
        // Assumes the data was built by ToData, so "PduData" is present.
        var pduData = data.GetByteArray("PduData")!;
        var (incomingSubscriptionId, receivedAt) = FromData(data);
        return new(pduData, incomingSubscriptionId, receivedAt);
    }
}
