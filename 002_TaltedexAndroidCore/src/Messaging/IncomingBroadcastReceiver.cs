/*
 * Base receiver that runs a battery-optimization notification check, reads the nullable
 * "subscription" extra and stamps the current UTC time in Unix milliseconds, then passes these on
 * to the subclass's OnProcessBroadcast.
 */
using Android.Content;
using Taltedex.Android.Core.Support;
using System;

namespace Taltedex.Android.Core.Messaging
{
    internal abstract class IncomingBroadcastReceiver : BroadcastReceiver
    {
        protected abstract void OnProcessBroadcast(Context context, Intent intent, int? incomingSubscriptionId, long receivedAt);

        public override void OnReceive(Context context, Intent intent)
        {
            Miscellaneous.EvaluateBatteryOptimizationsNotification(context);
            var incomingSubscriptionId = Taltedex.Android.Core.Miscellaneous.GetNullableInt(intent.Extras, "subscription");
            // The receive time is taken at delivery, not read from the broadcast.
            var receivedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            OnProcessBroadcast(context, intent, incomingSubscriptionId, receivedAt);
        }
    }
}
