using Android.App;
using Android.Content;

using Taltedex.Android.Core.Support;

namespace Taltedex.Android.Core.Messaging;

/// <summary>
/// Raised by the pending intent attached to an MMS send; the result code comes from the platform,
/// and handlers filter by message and recipient themselves.
/// </summary>
[BroadcastReceiver]
internal class SendMmsStatusBroadcastReceiver : SendMessageStatusBroadcastReceiver
{
    internal delegate void SendMmsStatusReceived(Result result, long messageId, long? contactId, string resource);

    internal static event SendMmsStatusReceived? OnSendMmsStatusReceived;

    protected override void OnReceive(Context context, Intent intent, long messageId, long? contactId, string resource)
    {
        // The event is static, so any live processor sees every status.
        LogsContentProvider.InsertLog(context, LogsContentProvider.LogType.Information, $"Received Send MMS Status with result code {base.ResultCode}", "Logs.txt");
        OnSendMmsStatusReceived?.Invoke(base.ResultCode, messageId, contactId, resource);
    }
}
