/*
 * Recreates the notification channels and then refreshes the notifications, so channel names and
 * notification text switch to the new system language.
 */
using Android.App;
using Android.Content;
namespace Taltedex.Android.Core.Notifications
{
    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new[] { Intent.ActionLocaleChanged })]
    class LocaleChangeBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            NotificationChannelsManager notificationChannelsManager = new(context);
            notificationChannelsManager.PrepareNotificationChannels();
            // Channels are rebuilt first, so notifications refreshed next post to channels that
            // already carry localized names.
            NotificationsManager notificationsManager = new(context);
            notificationsManager.RefreshNotificationsLocale();
        }
    }
}
