/*
 * Shared base for the per-recipient senders. It stores which message and recipient a job is for
 * and takes the Repository singleton. It also offers the forwarding-quota check and the
 * quota-depleted and roaming notifications used by the e-mail and MMS processors.
 */
using Android.Content;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;

namespace Taltedex.Android.Core.Messaging
{
    internal abstract class SendMessageProcessor : Processor
    {
        protected long MessageId { get; private set; }
        protected long? ContactId { get; private set; }
        protected string? ContactResource { get; private set; }
        protected Repository Repository { get; private set; }

        protected SendMessageProcessor(Context context, long messageId, long? contactId, string? contactResource)
            : base(context)
        {
            MessageId = messageId;
            ContactId = contactId;
            ContactResource = contactResource;

            Repository = Repository.GetInstance();
        }

        /// <summary>
        /// Sending is allowed while an unexpired purchase of the platform's premium product exists;
        /// without one, only while the stored forwarding quota is not zero. For example, no
        /// purchase and a quota of 0 yields false.
        /// </summary>
        protected bool IsForwardingQuotaAllowed()
        {
            string platformPurchaseHandlerProductId = Core.Miscellaneous.GetPlatformPurchaseHandlerOrDefault(Context).PremiumProductId;
            Purchase? activePlatformPurchaseHandlerPurchase = Repository.FindPurchase(platformPurchaseHandlerProductId);

            return (activePlatformPurchaseHandlerPurchase != null && !Storage.Miscellaneous.IsExpired(activePlatformPurchaseHandlerPurchase))
                || Repository.GetForwardingQuota() != 0;
        }

        protected void ShowForwardingQuotaDepletedNotification()
        {
            var notificationsManager = new Notifications.NotificationsManager(Context);
            notificationsManager.ShowForwardingQuotaDepletedNotification();
        }

        protected void ShowDisabledOnRoamingNotification()
        {
            var notificationsManager = new Notifications.NotificationsManager(Context);
            notificationsManager.ShowDisabledOnRoamingNotification();
        }
    }
}
