/*
 * Holds an incoming call's Caller string and passes the subscription id and receive time to its
 * base event.
 */
namespace Taltedex.Android.Core.Messaging
{
    internal class IncomingCallEvent : IncomingBroadcastEvent
    {
        internal string Caller { get; private set; }

        internal IncomingCallEvent(string caller, int? incomingSubscriptionId, long receivedAt) : base(incomingSubscriptionId, receivedAt)
        {
            Caller = caller;
        }
    }
}
