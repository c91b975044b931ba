namespace Taltedex.Android.Core.Messaging
{
    /// <summary>
    /// What every incoming event carries: the SIM it arrived on and when it arrived.
    /// </summary>
    internal abstract class IncomingBroadcastEvent
    {
        internal int? IncomingSubscriptionId { get; private set; }
        internal long ReceivedAt { get; private set; }

        protected IncomingBroadcastEvent(int? incomingSubscriptionId, long receivedAt)
        {
            IncomingSubscriptionId = incomingSubscriptionId;
            ReceivedAt = receivedAt;
        }
    }
}
