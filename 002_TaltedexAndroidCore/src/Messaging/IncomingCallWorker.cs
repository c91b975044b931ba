/*
 * Moves incoming call handling out of the broadcast receiver and into WorkManager. Enqueue copies
 * the intent's "incoming_number" extra, the subscription ID and the receive time into Data, then
 * submits a one-time expedited request. When the worker runs, Process rebuilds an
 * IncomingCallEvent from the same Data keys and hands it to IncomingCallProcessor. The "Caller"
 * key written in ToData and read in ToIncomingCallEvent must stay identical.
 */
using Android.Content;
using AndroidX.Work;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using static Taltedex.Android.Core.Messaging.IncomingBroadcastWorker;

namespace Taltedex.Android.Core.Messaging;

public class IncomingCallWorker : IncomingBroadcastWorker
{
    public IncomingCallWorker(Context context, WorkerParameters workerParams) : base(context, workerParams) { }

    internal static void Enqueue(Context context, Intent callIntent, int? incomingSubscriptionId, long receivedAt)
    {
        LogsContentProvider.InsertLog(context, LogsContentProvider.LogType.Information, "Enqueuing incoming call work.");

        var data = ToData(callIntent, incomingSubscriptionId, receivedAt);

        // https://developer.android.com/guide/background/persistent/how-to/manage-ongoing
        var workRequestBuilder = new OneTimeWorkRequest.Builder(typeof(IncomingCallWorker));
        // When the app's expedited quota is used up, the request still runs as ordinary background
        // work instead of being rejected.
        workRequestBuilder.SetExpedited(OutOfQuotaPolicy.RunAsNonExpeditedWorkRequest);
        workRequestBuilder.SetInputData(data);

        var workRequest = workRequestBuilder.Build();

        var workManager = WorkManager.GetInstance(context);
        workManager.Enqueue(workRequest);
    }

    internal override Message[] Process()
    {
        var incomingCallEvent = ToIncomingCallEvent(InputData);
        var incomingCallProcessor = new IncomingCallProcessor(ApplicationContext);
        return incomingCallProcessor.Process(incomingCallEvent);
    }


    // Helper functions

    private static Data ToData(Intent callIntent, int? incomingSubscriptionId, long receivedAt)
    {
        var dataBuilder = ToDataBuilder(incomingSubscriptionId, receivedAt);

        // The extra may be absent, leaving caller null; IncomingCallProcessor later turns that
        // into an empty string.
        var caller = callIntent.GetStringExtra("incoming_number");
        dataBuilder.PutString("Caller", caller);

        return dataBuilder.Build();
    }

    private IncomingCallEvent ToIncomingCallEvent(Data data)
    {
        var caller = data.GetString("Caller");
        // FromData reads back the subscription ID and receive time written by ToDataBuilder in
        // ToData.
        var (incomingSubscriptionId, receivedAt) = FromData(data);

        return new IncomingCallEvent(caller, incomingSubscriptionId, receivedAt);
    }
}
