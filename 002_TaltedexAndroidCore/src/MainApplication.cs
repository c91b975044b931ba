/*
 * Provides the app-wide Application base. It builds the optional platform handlers, subscribes to
 * repository events and keeps notifications, shortcuts, background workers and ads in step with
 * stored data. OnCreate fills the handler properties first, because the repository callbacks and
 * the Miscellaneous context extensions read them back by casting ApplicationContext to this class.
 * Events for configurations, purchases, proxy accounts and forwarding quota route to handlers that
 * rebuild notifications or enqueue pending sends. OnTerminate detaches the same five handlers.
 * Subclasses pick the platform features by overriding the Initialize methods, and only the ads
 * manager must be supplied.
 */
using System;
using System.Linq;

using Android.App;
using Android.Runtime;

using Taltedex.Android.Core.Ads;
using Taltedex.Android.Core.Billing;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Sideload;
using Taltedex.Android.Core.Marketing;
using Taltedex.Android.Core.Messaging;
using Taltedex.Android.Core.Shortcuts;
using Taltedex.Android.Core.Notifications;

namespace Taltedex.Android.Core
{
    /// <summary>
    /// Abstract so each build must supply its ads manager. The other handler factories default to
    /// null, which the rest of the code treats as the feature being absent.
    /// </summary>
    public abstract class MainApplication : Application
    {
        /// <summary>
        /// Null unless a subclass overrides InitializePurchaseHandler. Callers go through
        /// GetPlatformPurchaseHandlerOrDefault to fall back to DefaultPurchaseHandler.
        /// </summary>
        internal PurchaseHandler PurchaseHandler { get; private set; }
        internal MarketingHandler MarketingHandler { get; private set; }
        internal AdsHandlersManager AdsHandlersManager { get; private set; }
        internal PurchaseHandler DefaultPurchaseHandler { get; private set; }
        internal SideloadHandler SideloadHandler { get; private set; }

        private Repository repository;

        public MainApplication(IntPtr handle, JniHandleOwnership transer)
            : base(handle, transer) { }

        public override void OnCreate()
        {
            base.OnCreate();

            // Handlers are built before the subscriptions and the refresh below, because those
            // paths read them back through the context extensions.
            PurchaseHandler = InitializePurchaseHandler();
            MarketingHandler = InitializeMarketingHandler();
            AdsHandlersManager = InitializeAdsHandlersManager();
            DefaultPurchaseHandler = InitializeDefaultPurchaseHandler();
            SideloadHandler = InitializeSideloadHandler();

            // Kept in a field so OnTerminate can detach from the same instance it subscribed to.
            repository = Repository.GetInstance();
            repository.OnForwardingQuotaChange += OnForwardingQuotaChange;
            repository.OnPurchaseSaved += OnPurchaseSaved;
            repository.OnProxyEmailAccountSet += OnProxyEmailAccountSet;
            repository.OnConfigurationSaved += OnConfigurationSaved;
            repository.OnConfigurationsDeleted += OnConfigurationsDeleted;

            InitializeNotificationChannels();
            // Brings the notification and shortcuts in line with the configurations already stored
            // at startup, before any save or delete event fires.
            RefreshConfigurationNotificationsAndShortcuts();

            InitializeSideloadService();

            // Runs last because it reaches the manager through GetAdsHandlersManager, which reads
            // the property set above.
            InitializeAds();
        }

        /// <summary>
        /// Returning null means no platform billing; purchase logic then falls back to
        /// DefaultPurchaseHandler.
        /// </summary>
        protected virtual PurchaseHandler InitializePurchaseHandler()
        {
            return null;
        }
        protected virtual MarketingHandler InitializeMarketingHandler()
        {
            return null;
        }
        protected abstract AdsHandlersManager InitializeAdsHandlersManager();
        /// <summary>
        /// Always built, so GetPlatformPurchaseHandlerOrDefault always has a fallback to return.
        /// </summary>
        private PurchaseHandler InitializeDefaultPurchaseHandler()
        {
            return new PurchaseHandler(this);
        }
        /// <summary>
        /// Returning null makes InitializeSideloadService cancel the periodic download check.
        /// </summary>
        protected virtual SideloadHandler InitializeSideloadHandler()
        {
            return null;
        }
        private void InitializeNotificationChannels()
        {
            NotificationChannelsManager notificationChannelsManager = new NotificationChannelsManager(this);
            notificationChannelsManager.PrepareNotificationChannels();
        }
        /// <summary>
        /// Runs on every start, so the periodic worker is scheduled when a sideload handler exists
        /// and removed whenever none does.
        /// </summary>
        private void InitializeSideloadService()
        {
            if (SideloadHandler != null)
            {
                CheckDownloadAvailableWorker.EnqueuePeriodic(this);
            }
            else
            {
                CheckDownloadAvailableWorker.CancelPeriodic(this);
            }
        }
        /// <summary>
        /// The add shortcut is always shown; the other two shortcuts and the active notification
        /// follow the stored configurations. Example: one active and one inactive configuration
        /// show the notification and both toggle shortcuts. An empty list dismisses all of them and
        /// keeps only the add shortcut.
        /// </summary>
        private void RefreshConfigurationNotificationsAndShortcuts()
        {
            Repository repository = Repository.GetInstance();

            NotificationsManager notificationsManager = new NotificationsManager(this);
            ShortcutsManager shortcutsManager = new ShortcutsManager(this);
            
            shortcutsManager.ShowAddConfigurationShortcut();

            Configuration[] configurations = repository.GetConfigurations();
            bool hasActiveConfigurations = configurations.Any((c) => c.IsActive);
            bool hasDeactiveConfigurations = configurations.Any((c) => !c.IsActive);
            if (hasActiveConfigurations)
            {
                notificationsManager.ShowConfigurationsActiveNotification();
                shortcutsManager.ShowDeactivateAllConfigurationsShortcut();
            }
            else
            {
                notificationsManager.DismissConfigurationsActiveNotification();
                shortcutsManager.DismissDeactivateAllConfigurationsShortcut();
            }

            if (hasDeactiveConfigurations)
            {
                shortcutsManager.ShowActivateAllConfigurationsShortcut();
            }
            else
            {
                shortcutsManager.DismissActivateAllConfigurationsShortcut();
            }
        }
        private void InitializeAds()
        {
            this.GetAdsHandlersManager().Initialize();
        }
        private void OnConfigurationSaved(Configuration configuration)
        {
            RefreshConfigurationNotificationsAndShortcuts();
        }
        private void OnConfigurationsDeleted(long[] configurationIds)
        {
            RefreshConfigurationNotificationsAndShortcuts();
        }
        /// <summary>
        /// Once a proxy account exists, queues one send worker per recipient whose SentAt is still
        /// null, across every stored message.
        /// </summary>
        private void OnProxyEmailAccountSet(ProxyEmailAccount proxyEmailAccount)
        {
            NotificationsManager notificationsManager = new NotificationsManager(this);
            notificationsManager.DismissNoProxyEmailAccountNotification();

            Message[] messages = repository.GetMessages();
            foreach (Message message in messages)
            {
                foreach (Message.EmailRecipient emailRecipient in message.EmailRecipients)
                {
                    if (emailRecipient.SentAt == null)
                    {
                        SendEmailWorker.Enqueue(this, message, emailRecipient);
                    }
                }
            }
        }
        /// <summary>
        /// Only a live purchase of the premium product clears the quota warnings and restarts
        /// pending sends. Other products and expired purchases are ignored.
        /// </summary>
        private void OnPurchaseSaved(Purchase purchase)
        {
            PurchaseHandler purchaseHandler = this.GetPlatformPurchaseHandlerOrDefault();
            String productId = purchaseHandler.PremiumProductId;
            
            if (purchase.ProductId == productId && !purchase.IsExpired())
            {
                NotificationsManager notificationsManager = new NotificationsManager(this);
                notificationsManager.DismissForwardingQuotaLowNotification();
                notificationsManager.DismissForwardingQuotaDepletedNotification();

                EnqueueAllPendingMessageRecipients();
            }
        }
        /// <summary>
        /// Quota warnings apply only without a live premium purchase. Example: newQuota 0 shows the
        /// depleted notice, 15 shows the low notice, and 20 or more clears both. A move from 0 to 5
        /// also restarts pending messages, since sends stopped at zero quota can now go out.
        /// </summary>
        private void OnForwardingQuotaChange(int previousQuota, int newQuota)
        {
            PurchaseHandler purchaseHandler = this.GetPlatformPurchaseHandlerOrDefault();
            Repository repository = Repository.GetInstance();

            String productId = purchaseHandler.PremiumProductId;
            Purchase purchase = repository.FindPurchase(productId);
            if (purchase == null || purchase.IsExpired())
            {
                NotificationsManager notificationsManager = new NotificationsManager(this);
                if (newQuota <= 0)
                {
                    notificationsManager.DismissForwardingQuotaLowNotification();
                    notificationsManager.ShowForwardingQuotaDepletedNotification();
                }
                else if (newQuota < 20)
                {
                    notificationsManager.DismissForwardingQuotaDepletedNotification();
                    notificationsManager.ShowForwardingQuotaLowNotification();
                }
                else
                {
                    notificationsManager.DismissForwardingQuotaDepletedNotification();
                    notificationsManager.DismissForwardingQuotaLowNotification();
                }

                if (previousQuota <= 0 && newQuota > 0)
                {
                    EnqueueAllPendingMessageRecipients();
                }
            }
        }
        private void EnqueueAllPendingMessageRecipients()
        {
            Messaging.Miscellaneous.EnqueueSendPendingMessages(this);
        }

        /// <summary>
        /// Detaches the handlers added in OnCreate, so the repository stops calling into this
        /// application.
        /// </summary>
        public override void OnTerminate()
        {
            base.OnTerminate();

            repository.OnForwardingQuotaChange -= OnForwardingQuotaChange;
            repository.OnPurchaseSaved -= OnPurchaseSaved;
            repository.OnProxyEmailAccountSet -= OnProxyEmailAccountSet;
            repository.OnConfigurationSaved -= OnConfigurationSaved;
            repository.OnConfigurationsDeleted -= OnConfigurationsDeleted;
        }
    }
}
