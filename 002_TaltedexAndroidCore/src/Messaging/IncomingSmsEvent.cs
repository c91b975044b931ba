namespace Taltedex.Android.Core.Messaging;

sealed class IncomingSmsEvent(IncomingSmsEvent.Message[] messages, int? incomingSubscriptionId, long receivedAt) : IncomingBroadcastEvent(incomingSubscriptionId, receivedAt)
{
    /// <summary>
    /// One broadcast can carry several messages, each with its own sender and body.
    /// </summary>
    internal Message[] Messages { get; private set; } = messages;

    internal class Message(string sender, string body)
    {
        internal string Sender { get; private set; } = sender;
        internal string Body { get; private set; } = body;
    }
}
