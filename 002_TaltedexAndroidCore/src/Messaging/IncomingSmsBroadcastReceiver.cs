using Android.App;
using Android.Content;
using static Taltedex.Android.Core.Support.LogsContentProvider;

namespace Taltedex.Android.Core.Messaging;

[BroadcastReceiver(Exported = true, Permission = "android.permission.BROADCAST_SMS")]
[IntentFilter(["android.provider.Telephony.SMS_RECEIVED"])]
sealed class IncomingSmsBroadcastReceiver : IncomingBroadcastReceiver
{
    /// <summary>
    /// Does no parsing in the receiver; everything is handed to a queued worker.
    /// </summary>
    protected override void OnProcessBroadcast(Context context, Intent intent, int? incomingSubscriptionId, long receivedAt)
    {
        InsertLog(context, LogType.Information, "Incoming SMS detected.", LogsFileName);
        IncomingSmsWorker.Enqueue(context, intent, incomingSubscriptionId, receivedAt);
    }
}
