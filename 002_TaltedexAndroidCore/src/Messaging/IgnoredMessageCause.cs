/*
 * Lists the reasons an incoming message or call can be ignored, with None (value 0) first.
 */
namespace Taltedex.Android.Core.Messaging
{
    internal enum IgnoredMessageCause
    {
        None,
        NoSmsTargeting,
        NoMmsTargeting,
        NoCallTargeting,
        IncomingSubscriptionNotTargeted,
        BreakScheduleTargeting,
        SenderNotTargeted,
        NoTargetedRecipients,
        SubstringNotTargeting
    }
}
