/*
 * Exported receiver for subscription phone-state broadcasts. It logs each ringing call and passes
 * it to IncomingCallWorker together with the subscription id and receive time.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.Telephony;
using AndroidX.Core.Content;
using Taltedex.Android.Core.Support;
using System;

namespace Taltedex.Android.Core.Messaging
{
    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new string[] { SubscriptionPhoneStateAction })]
    internal class IncomingCallBroadcastReceiver : IncomingBroadcastReceiver
    {
        private const string SubscriptionPhoneStateAction = "android.intent.action.SUBSCRIPTION_PHONE_STATE";

        protected override void OnProcessBroadcast(Context context, Intent intent, int? incomingSubscriptionId, long receivedAt)
        {
            if (!string.Equals(intent.Action, SubscriptionPhoneStateAction, StringComparison.Ordinal))
            {
                return;
            }
            // Only the ringing state is handled, compared without regard to case; all other states
            // are ignored.
            if (string.Equals(intent.GetStringExtra(TelephonyManager.ExtraState), TelephonyManager.ExtraStateRinging, StringComparison.InvariantCultureIgnoreCase))
            {
                LogsContentProvider.InsertLog(context, LogsContentProvider.LogType.Information, "Incoming Call detected.", "Logs.txt");
                // With READ_CALL_LOG granted, a ringing broadcast that lacks the incoming-number
                // extra is logged and dropped, in expectation of a second one that carries it.
                // Without the permission the number extra is not delivered, so the broadcast is
                // enqueued as it is.
                if (ContextCompat.CheckSelfPermission(context, global::Android.Manifest.Permission.ReadCallLog) == Permission.Granted)
                {
                    if (intent.HasExtra(TelephonyManager.ExtraIncomingNumber))
                    {
                        IncomingCallWorker.Enqueue(context, intent, incomingSubscriptionId, receivedAt);
                    }
                    else
                    {
                        LogsContentProvider.InsertLog(context, LogsContentProvider.LogType.Information, "Awaiting second broadcast with phone number extra. Ignoring this broadcast.", "Logs.txt");
                    }
                }
                else
                {
                    IncomingCallWorker.Enqueue(context, intent, incomingSubscriptionId, receivedAt);
                }
            }
        }
    }
}
