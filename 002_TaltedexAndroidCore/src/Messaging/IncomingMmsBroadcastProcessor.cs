/*
 * Receives WAP push broadcasts carrying MMS data, accepting them only from senders that hold
 * BROADCAST_WAP_PUSH. It hands each one, with its subscription ID and receive time, to
 * IncomingMmsWorker. IncomingMmsEvent carries the raw PDU bytes alongside those two values for
 * later processing.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Taltedex.Android.Core.Support;

namespace Taltedex.Android.Core.Messaging;

[BroadcastReceiver(Exported = true, Permission = "android.permission.BROADCAST_WAP_PUSH")]  // Broadcasts from system need this attribute for some reason - Exported is marked obsolete for AndroidManifest.xml entries, but required for now...
[IntentFilter(["android.provider.Telephony.WAP_PUSH_RECEIVED"], DataMimeType = "application/vnd.wap.mms-message")]
internal class IncomingMmsBroadcastReceiver : IncomingBroadcastReceiver
{
    protected override void OnProcessBroadcast(Context context, Intent intent, int? incomingSubscriptionId, long receivedAt)
    {
        LogsContentProvider.InsertLog(context, LogsContentProvider.LogType.Information, "Incoming MMS detected.");
        // The receiver only enqueues work; all MMS processing happens later in the worker.
        IncomingMmsWorker.Enqueue(context, intent, incomingSubscriptionId, receivedAt);
    }
}

internal class IncomingMmsEvent : IncomingBroadcastEvent
{
    internal byte[] PduData { get; private set; }

    internal IncomingMmsEvent(byte[] pduData, int? incomingSubscriptionId, long receivedAt) : base(incomingSubscriptionId, receivedAt)
    {
        PduData = pduData;
    }
}
