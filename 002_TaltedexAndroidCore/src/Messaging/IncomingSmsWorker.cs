/*
 * Moves an incoming SMS broadcast into WorkManager and processes it there. Enqueue flattens the
 * intent's PDU parts into parallel "Sender" and "Body" string arrays, stored beside the
 * subscription ID and receive time, and queues a one-time request. When the worker runs, Process
 * rebuilds an IncomingSmsEvent from that input data and passes it to IncomingSmsProcessor. ToData
 * and ToIncomingSmsEvent must keep the same keys and index order.
 */
using Android.Content;
using Android.Telephony;

using AndroidX.Work;

using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;

using static Android.Provider.Telephony;

namespace Taltedex.Android.Core.Messaging
{
  public class IncomingSmsWorker(
    Context context,
    WorkerParameters workerParams)
    : IncomingBroadcastWorker(context, workerParams)
  {
    internal static void Enqueue(Context context, Intent smsIntent, int? incomingSubscriptionId, long receivedAt)
    {
      LogsContentProvider.InsertLog(
        context,
        LogsContentProvider.LogType.Information,
        "Enqueuing incoming SMS work.",
        "Logs.txt");
      Data data = ToData(
        smsIntent,
        incomingSubscriptionId,
        receivedAt
      );
      OneTimeWorkRequest.Builder builder = new(typeof(IncomingSmsWorker));
      // If the app is out of expedited quota, the request still runs as an ordinary non-expedited
      // one.
      builder.SetExpedited(OutOfQuotaPolicy.RunAsNonExpeditedWorkRequest);
      builder.SetInputData(data);
      OneTimeWorkRequest request = builder.Build();
      WorkManager
        .GetInstance(context)
        .Enqueue(request);
    }

    /// <summary>
    /// Builds the processor on the application context and returns whatever IncomingSmsProcessor
    /// saved.
    /// </summary>
    internal override Message[] Process()
    {
      IncomingSmsEvent incomingSmsEvent = ToIncomingSmsEvent(
        InputData
      );

      IncomingSmsProcessor processor = new(ApplicationContext);
      return processor.Process(incomingSmsEvent);
    }

    private static Data ToData(Intent smsIntent, int? incomingSubscriptionId, long receivedAt)
    {
      Data.Builder builder = ToDataBuilder(
        incomingSubscriptionId,
        receivedAt
      );

      // Process all of the messages in the intent and store in the data
      SmsMessage[] messages = Sms.Intents.GetMessagesFromIntent(smsIntent)!;
      int count = messages.Length;
      string[] senders = new string[count];
      string[] bodies = new string[count];
      // Index i in both arrays belongs to the same PDU part, which is how ToIncomingSmsEvent pairs
      // them back up.
      for (int i = 0; i < count; i++)
      {
        SmsMessage message = messages[i];

        senders[i] = message.DisplayOriginatingAddress;
        bodies[i] = message.DisplayMessageBody;
      }

      builder.PutStringArray("Sender", senders);
      builder.PutStringArray("Body", bodies);

      return builder.Build();
    }

    private IncomingSmsEvent ToIncomingSmsEvent(Data data)
    {
      string[] senders = data.GetStringArray("Sender");
      string[] bodies = data.GetStringArray("Body");
      // The count comes from the sender array and bodies are read at the same indexes, so both
      // arrays must come from one ToData call.
      int count = senders.Length;

      IncomingSmsEvent.Message[] messages = new IncomingSmsEvent.Message[count];
      for (int i = 0; i < count; i++)
      {
        string sender = senders[i];
        string body = bodies[i];

        IncomingSmsEvent.Message message = new(
          sender,
          body);
        messages[i] = message;
      }

      var (incomingSubscriptionId, receivedAt) = FromData(
        data
      );

      IncomingSmsEvent incomingEvent = new(
        messages,
        incomingSubscriptionId,
        receivedAt
      );

      return incomingEvent;
    }
  }
}
