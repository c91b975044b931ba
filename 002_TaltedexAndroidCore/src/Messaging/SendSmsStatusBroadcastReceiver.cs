using Android.App;
using Android.Content;

using Taltedex.Android.Core.Support;

namespace Taltedex.Android.Core.Messaging;

/// <summary>
/// Parses the part index from the intent data the processor built, and forwards the status to every
/// subscribed processor.
/// </summary>
[BroadcastReceiver]
internal class SendSmsStatusBroadcastReceiver : SendMessageStatusBroadcastReceiver
{
    internal const string PartIndexData = "partIndex";

    internal delegate void SendSmsStatusReceived(Result result, long messageId, long? contactId, string contactResource, int partIndex);

    internal static event SendSmsStatusReceived? OnSendSmsStatusReceived;

    protected override void OnReceive(Context context, Intent intent, long messageId, long? contactId, string contactResource)
    {
        // Throws if the part index parameter is missing or not a number.
        int partIndex = int.Parse(intent.Data!.GetQueryParameter(PartIndexData)!);
        // The result code set by the platform for this broadcast tells whether the part was sent.
        var result = ResultCode;
        LogsContentProvider.InsertLog(context, LogsContentProvider.LogType.Information, $"Received SMS send result code \"{result}\" for Message ID {messageId}, Resource \"{contactResource}\" and Part Index {partIndex}.", "Logs.txt");
        OnSendSmsStatusReceived?.Invoke(result, messageId, contactId, contactResource, partIndex);
    }
}
