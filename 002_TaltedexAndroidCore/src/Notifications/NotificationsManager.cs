/*
 * Builds and posts the app's status notifications through Android's NotificationManager, each
 * under a fixed integer ID, so a later Show call replaces the same entry and a Dismiss call
 * cancels it. Most Show methods follow one pattern. They create a NotificationCompat builder on a
 * named channel, load a localized title and text from resources, repeat both in a big-text style,
 * and wrap a tap action in an immutable PendingIntent whose request code is the notification ID.
 * The Create methods only build a notification and hand it back with its ID for the caller to
 * post. RefreshNotificationsLocale reads the active notifications and re-runs the matching Show
 * method, so their text is reloaded in the current language.
 */
using Android.App;
using Android.Content;
using Android.Net;

namespace Taltedex.Android.Core.Notifications;

using System;
using System.Linq;
using System.Text.Json.Nodes;

using AndroidX.Core.App;

using _Microsoft.Android.Resource.Designer;

/// <summary>
/// Holds one Context and the system NotificationManager taken from it, and keeps no other state.
/// Every method works on that pair, so one instance can post, replace and cancel any of these
/// notifications by ID.
/// </summary>
class NotificationsManager
{
    /// <summary>
    /// Fixed notification IDs, one per kind. Android keys a posted notification by this number
    /// within the app, so each value must stay distinct: two kinds sharing a value would replace
    /// each other, and RefreshNotificationsLocale dispatches on these values. The same number also
    /// serves as the PendingIntent request code for the notification's tap action.
    /// </summary>
    private const int NoProxyEmailAccountNotificationId = 1;
    private const int ReadContactsPermissionNeededNotificationId = 2;
    private const int SendSmsPermissionNeededNotificationId = 3;
    private const int SendMmsPermissionNeededNotificationId = 4;
    private const int ConfigurationsStateNotificationId = 5;
    private const int ReadPhoneStatePermissionNeededNotificationId = 6;
    private const int BatteryOptimizationsEnabledNotificationId = 7;
    private const int ForwardingQuotaDepletedNotificationId = 8;
    private const int ForwardingQuotaLowNotificationId = 9;
    private const int ReadCallLogPermissionNeededNotificationId = 10;
    private const int ReadSmsPermissionNeededNotificationId = 11;
    private const int DisableAutoRetrieveNotificationId = 12;
    private const int SideloadCheckingNotificationId = 13;
    private const int SideloadAvailableNotificationId = 14;
    /// <summary>
    /// Also reused as the request code of the cancel-download broadcast in
    /// CreateSideloadDownloadProgressNotification.
    /// </summary>
    private const int SideloadDownloadProgressNotificationId = 15;
    /// <summary>
    /// Shared by the download error and install-ready notifications, so posting one replaces the
    /// other, and DismissSideloadDownloadStatusNotification removes whichever is shown.
    /// </summary>
    private const int SideloadDownloadStatusNotificationId = 16;
    private const int DisabledOnRoamingNotificationId = 17;
    private const int InactiveSubscriptionNotificationId = 18;

    /// <summary>
    /// Start of the range for background processing IDs. With RandomNotificationIdOffsetMax at
    /// 1000, the range runs from 1000 to 1999, well above the fixed IDs 1 to 18, so a random ID can
    /// never replace a fixed one.
    /// </summary>
    private const int BackgroundProcessingNotificationIdOffset = 1000;

    /// <summary>
    /// Exclusive upper bound passed to Random.Next, giving offsets 0 to 999.
    /// RefreshNotificationsLocale tests against the same bounds to recognize these IDs.
    /// </summary>
    private const int RandomNotificationIdOffsetMax = 1000;

    /// <summary>
    /// Used both to load localized strings and to build intents. Strings are read fresh on each
    /// Show call, which is what lets RefreshNotificationsLocale pick up a changed language.
    /// </summary>
    private global::Android.Content.Context context;

    private NotificationManager notificationManager;

    internal NotificationsManager(Context context)
    {
        this.context = context;

        // Looked up once here and reused by every method. The null-forgiving operator treats the
        // service lookup as never returning null.
        notificationManager = (NotificationManager) this.context.GetSystemService(global::Android.Content.Context.NotificationService)!;
    }

    internal void ShowBatteryOptimizationsEnabledNotification()
    {
        // The "error" channel ID must match a registered notification channel; on Android 8 and
        // later, a notification posted to an unregistered channel is not shown.
        var builder = new NotificationCompat.Builder(context, "error");
        // Only the first post under this ID makes sound or vibration, so later reposts, such as
        // those from RefreshNotificationsLocale, update silently. Auto-cancel removes the
        // notification when the user taps it.
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.BatteryOptimizationsEnabledNotificationTitle)!;
        var description = context.GetString(Resource.String.BatteryOptimizationsEnabledNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        // The big-text style repeats title and description so the full text shows when the
        // notification is expanded; the plain content text is what the collapsed view shows.
        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        // Requests the default sound. On Android 8 and later the channel's own settings decide
        // sound instead.
        builder.SetDefaults(NotificationCompat.DefaultSound);

        // This settings action expects the app's package as a package: URI, the package name after
        // the scheme, and opens the system prompt asking to exempt that app from battery
        // optimizations.
        var uri = global::Android.Net.Uri.Parse("package:" + context.PackageName);
        var intent = new Intent("android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS", uri);
        // Keeps the opened settings screen out of the recent apps list.
        intent.AddFlags(ActivityFlags.ExcludeFromRecents);

        // Using the notification ID as request code keeps this PendingIntent separate from those
        // of other notifications, because Android matches PendingIntents by request code and
        // intent while ignoring extras. Immutable means the system cannot alter the intent when it
        // fires.
        var pendingIntent = PendingIntent.GetActivity(context, BatteryOptimizationsEnabledNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        // Posting under an ID that is already shown replaces that notification instead of adding a
        // second one.
        notificationManager.Notify(BatteryOptimizationsEnabledNotificationId, notification);
    }

    internal void DismissBatteryOptimizationsEnabledNotification()
    {
        // Cancel has no effect when no notification with this ID is showing, so it may be called
        // without checking first.
        notificationManager.Cancel(BatteryOptimizationsEnabledNotificationId);
    }

    internal void ShowNoProxyEmailAccountNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.NoProxyEmailAccountNotificationTitle)!;
        var description = context.GetString(Resource.String.NoProxyEmailAccountNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        // Opens the global preferences screen with an int extra naming the action to start. The
        // key "preemtiveAction" and the enum value cast to int must match what that activity
        // reads, spelling included.
        var intent = new Intent(context, typeof(Preferences.GlobalPreferencesActivity));
        intent.PutExtra("preemtiveAction", (int) Preferences.GlobalPreferencesActivity.PreemtiveAction.ProxyEmailAccount);

        var pendingIntent = PendingIntent.GetActivity(context, NoProxyEmailAccountNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(NoProxyEmailAccountNotificationId, notification);
    }

    internal void DismissNoProxyEmailAccountNotification()
    {
        notificationManager.Cancel(NoProxyEmailAccountNotificationId);
    }

    internal void ShowReadContactsPermissionNeededNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        // Uses the warning icon, unlike most of the permission notifications, though it still
        // posts on the error channel.
        builder.SetSmallIcon(Resource.Drawable.Warning);

        var title = context.GetString(Resource.String.ReadContactsPermissionNeededNotificationTitle)!;
        var description = context.GetString(Resource.String.ReadContactsPermissionNeededNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        // Opens the system app details page for this app, where the user can grant the permission.
        // FromParts builds the package: URI with the package name as its scheme-specific part.
        var intent = new Intent();
        intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");

        var uri = global::Android.Net.Uri.FromParts("package", context.PackageName, null);
        intent.SetData(uri);

        var pendingIntent = PendingIntent.GetActivity(context, ReadContactsPermissionNeededNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(ReadContactsPermissionNeededNotificationId, notification);
    }

    internal void DismissReadContactsPermissionNeededNotification()
    {
        notificationManager.Cancel(ReadContactsPermissionNeededNotificationId);
    }

    internal void ShowSendSmsPermissionNeededNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.SendSmsPermissionNeededNotificationTitle)!;
        var description = context.GetString(Resource.String.SendSmsPermissionNeededNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        // Same app details target as the contacts permission notification; the separate request
        // code keeps the two PendingIntents apart.
        var intent = new Intent();
        intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");

        var uri = global::Android.Net.Uri.FromParts("package", context.PackageName, null);
        intent.SetData(uri);

        var pendingIntent = PendingIntent.GetActivity(context, SendSmsPermissionNeededNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(SendSmsPermissionNeededNotificationId, notification);
    }

    internal void DismissSendSmsPermissionNeededNotification()
    {
        notificationManager.Cancel(SendSmsPermissionNeededNotificationId);
    }

    internal void ShowSendMmsPermissionNeededNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.SendMmsPermissionNeededNotificationTitle)!;
        var description = context.GetString(Resource.String.SendMmsPermissionNeededNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        var intent = new Intent();
        intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");

        var uri = global::Android.Net.Uri.FromParts("package", context.PackageName, null);
        intent.SetData(uri);

        var pendingIntent = PendingIntent.GetActivity(context, SendMmsPermissionNeededNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(SendMmsPermissionNeededNotificationId, notification);
    }

    internal void DismissSendMmsPermissionNeededNotification()
    {
        notificationManager.Cancel(SendMmsPermissionNeededNotificationId);
    }

    internal void ShowConfigurationsActiveNotification()
    {
        // Uses its own channel, is marked ongoing and has auto-cancel off, so the user can neither
        // swipe it away nor clear it by tapping; only DismissConfigurationsActiveNotification
        // removes it. No sound default is set here.
        var builder = new NotificationCompat.Builder(context, "configurationsState");
        builder.SetOnlyAlertOnce(true);
        builder.SetOngoing(true);
        builder.SetAutoCancel(false);
        builder.SetSmallIcon(Resource.Drawable.ConfigurationLight);

        var title = context.GetString(Resource.String.ConfigurationsStateNotificationTitle)!;
        var description = context.GetString(Resource.String.ConfigurationsStateNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        // Tapping opens the configurations screen.
        var intent = new Intent(context, typeof(Configurations.ConfigurationsActivity));
        var pendingIntent = PendingIntent.GetActivity(context, ConfigurationsStateNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var deactivateAllActionTitle = context.GetString(Resource.String.ActiveConfigurationsNotificationActionDeactivateAll);
        var broadcastIntent = new Intent(context, typeof(Configurations.DeactivateAllConfigurationsBroadcastReceiver));
        // The action button sends a broadcast to the deactivate-all receiver. Request code 0
        // differs from the notification ID scheme, yet this PendingIntent stays distinct from the
        // sideload cancel broadcast because its target receiver class differs.
        var pendingBroadcastIntent = PendingIntent.GetBroadcast(context, 0, broadcastIntent, PendingIntentFlags.Immutable);
        builder.AddAction(Resource.Drawable.Activation, deactivateAllActionTitle, pendingBroadcastIntent);

        var notification = builder.Build();

        notificationManager.Notify(ConfigurationsStateNotificationId, notification);
    }

    internal void DismissConfigurationsActiveNotification()
    {
        notificationManager.Cancel(ConfigurationsStateNotificationId);
    }

    /// <summary>
    /// Builds, but does not post, a notification for background work and returns it with a new ID
    /// for the caller to post under. No tap action, alert behavior or cancel behavior is set.
    /// </summary>
    internal (int SynchronizationId, Notification Notification) CreateBackgroundProcessingNotification()
    {
        // Random.Next(1000) yields 0 to 999; for example, 437 gives ID 1437. Each call draws
        // independently, so the same ID can come up twice, and a repeat post under it replaces the
        // earlier notification.
        var notificationIdOffset = new Random().Next(RandomNotificationIdOffsetMax);
        var synchronizationId = BackgroundProcessingNotificationIdOffset + notificationIdOffset;

        var builder = new NotificationCompat.Builder(context, "backgroundWork");
        builder.SetSmallIcon(Resource.Drawable.Processing);

        var title = context.GetString(Resource.String.BackgroundProcessingNotificationTitle)!;
        // Reads through Resources rather than the Context; both resolve the string for the current
        // configuration.
        var description = context.Resources!.GetString(Resource.String.BackgroundProcessingNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var notification = builder.Build();

        return (synchronizationId, notification);
    }

    internal void ShowReadPhoneStatePermissionNeededNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.ReadPhoneStatePermissionNeededNotificationTitle)!;
        var description = context.GetString(Resource.String.ReadPhoneStatePermissionNeededNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        var intent = new Intent();
        intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");

        var uri = global::Android.Net.Uri.FromParts("package", context.PackageName, null);
        intent.SetData(uri);

        var pendingIntent = PendingIntent.GetActivity(context, ReadPhoneStatePermissionNeededNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(ReadPhoneStatePermissionNeededNotificationId, notification);
    }

    internal void DismissReadPhoneStatePermissionNeededNotification()
    {
        notificationManager.Cancel(ReadPhoneStatePermissionNeededNotificationId);
    }

    /// <summary>
    /// Posted on the error channel with the error icon when quota is used up. The low-quota variant
    /// below uses the warning icon but the same tap target.
    /// </summary>
    internal void ShowForwardingQuotaDepletedNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.QuotaDepletedNotificationTitle);
        var description = context.GetString(Resource.String.QuotaDepletedNotificationDescription);

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        // The class argument makes the intent explicit, so ConfigurationsActivity is the target
        // regardless of the custom action string, which is delivered to it together with the empty
        // data URI.
        var intent = new Intent("net.ixledex.taltedex.ReplenishForwardingQuota", global::Android.Net.Uri.Empty, context, typeof(Configurations.ConfigurationsActivity));
        var pendingIntent = PendingIntent.GetActivity(context, ForwardingQuotaDepletedNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(ForwardingQuotaDepletedNotificationId, notification);
    }

    internal void DismissForwardingQuotaDepletedNotification()
    {
        notificationManager.Cancel(ForwardingQuotaDepletedNotificationId);
    }

    internal void ShowForwardingQuotaLowNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Warning);

        var title = context.GetString(Resource.String.QuotaLowNotificationTitle);
        var description = context.GetString(Resource.String.QuotaLowNotificationDescription);

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        var intent = new Intent("net.ixledex.taltedex.ReplenishForwardingQuota", global::Android.Net.Uri.Empty, context, typeof(Configurations.ConfigurationsActivity));
        // Same intent as the depleted notification but a different request code, so each
        // notification fires its own PendingIntent.
        var pendingIntent = PendingIntent.GetActivity(context, ForwardingQuotaLowNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(ForwardingQuotaLowNotificationId, notification);
    }

    internal void DismissForwardingQuotaLowNotification()
    {
        notificationManager.Cancel(ForwardingQuotaLowNotificationId);
    }

    internal void ShowReadCallLogPermissionNeededNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.ReadCallLogPermissionNeededNotificationTitle)!;
        var description = context.GetString(Resource.String.ReadCallLogPermissionNeededNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        var intent = new Intent();
        intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");

        var uri = global::Android.Net.Uri.FromParts("package", context.PackageName, null);
        intent.SetData(uri);

        var pendingIntent = PendingIntent.GetActivity(context, ReadCallLogPermissionNeededNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(ReadCallLogPermissionNeededNotificationId, notification);
    }

    internal void DismissReadCallLogPermissionNeededNotification()
    {
        notificationManager.Cancel(ReadCallLogPermissionNeededNotificationId);
    }

    internal void ShowReadSmsPermissionNeededNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.ReadSmsPermissionNeededNotificationTitle)!;
        var description = context.GetString(Resource.String.ReadSmsPermissionNeededNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        var intent = new Intent();
        intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");

        var uri = global::Android.Net.Uri.FromParts("package", context.PackageName, null);
        intent.SetData(uri);

        var pendingIntent = PendingIntent.GetActivity(context, ReadSmsPermissionNeededNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(ReadSmsPermissionNeededNotificationId, notification);
    }

    internal void DismissReadSmsPermissionNeededNotification()
    {
        notificationManager.Cancel(ReadSmsPermissionNeededNotificationId);
    }

    internal void ShowDisableAutoRetrieveNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.DisableAutoRetrieveNotificationTitle)!;
        var description = context.GetString(Resource.String.DisableAutoRetrieveNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        // An implicit intent: MAIN with the DEFAULT category and the MIME type
        // vnd.android-dir/mms-sms. The system resolves it to an installed app that handles that
        // type, not to a screen of this app.
        var intent = new Intent();
        intent.SetAction("android.intent.action.MAIN");
        intent.AddCategory("android.intent.category.DEFAULT");
        intent.SetType("vnd.android-dir/mms-sms");

        var pendingIntent = PendingIntent.GetActivity(context, DisableAutoRetrieveNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(DisableAutoRetrieveNotificationId, notification);
    }

    internal void DismissDisableAutoRetrieveNotification()
    {
        notificationManager.Cancel(DisableAutoRetrieveNotificationId);
    }

    /// <summary>
    /// Builds the update-check notification for the caller to post. Unlike background processing
    /// IDs, this one is fixed, so successive posts replace each other.
    /// </summary>
    internal (int Id, Notification Notification) CreateSideloadCheckingNotification()
    {
        var builder = new NotificationCompat.Builder(context, "backgroundWork");
        builder.SetSmallIcon(Resource.Drawable.Download);

        var title = context.GetString(Resource.String.SideloadUpdateCheckingNotificationTitle)!;
        var description = context.GetString(Resource.String.SideloadUpdateCheckingNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var notification = builder.Build();

        return (SideloadCheckingNotificationId, notification);
    }

    /// <summary>
    /// Announces an available update. The description is a format string filled with
    /// manifest.App.VersionName, and the manifest travels to SideloadManagementActivity as JSON
    /// text so the activity gets the same data on tap. No SetDefaults call is made, so sound is
    /// left to the channel.
    /// </summary>
    internal void ShowSideloadAvailableNotification(Sideload.SideloadManifest manifest)
    {
        var builder = new NotificationCompat.Builder(context, "sideload");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Download);

        var title = context.GetString(Resource.String.SideloadUpdateDownloadAvailableNotificationTitle)!;
        var description = context.GetString(Resource.String.SideloadUpdateDownloadAvailableNotificationDescriptionFormat, manifest.App.VersionName)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        var intent = new Intent(context, typeof(Sideload.SideloadManagementActivity));
        intent.PutExtra("action", (int) Sideload.SideloadManagementActivity.Action.Download);

        var manifestJson = manifest.ToJson();
        intent.PutExtra("sideloadManifest", manifestJson.ToString());

        // UpdateCurrent replaces the extras of an existing PendingIntent with this request code
        // and target, so a newer manifest overwrites an older one. Without it, the first
        // manifest's JSON would stay, since extras do not make PendingIntents distinct.
        var pendingIntent = PendingIntent.GetActivity(context, SideloadAvailableNotificationId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(SideloadAvailableNotificationId, notification);
    }

    internal void DismissSideloadAvailableNotification()
    {
        notificationManager.Cancel(SideloadAvailableNotificationId);
    }

    /// <summary>
    /// Builds the download progress notification without posting it. Both parameters are optional:
    /// with no manifest, the generic description is used and no manifest extra is attached.
    /// Progress is a percentage against a fixed maximum of 100.
    /// </summary>
    internal (int Id, Notification Notification) CreateSideloadDownloadProgressNotification(Sideload.SideloadManifest? manifest = null, int progress = 0)
    {
        var builder = new NotificationCompat.Builder(context, "sideload");
        builder.SetOnlyAlertOnce(true);
        // Ongoing and not auto-cancelled, so it stays until
        // DismissSideloadDownloadProgressNotification removes it. Only-alert-once keeps repeated
        // progress updates silent.
        builder.SetAutoCancel(false);
        builder.SetOngoing(true);
        builder.SetSmallIcon(Resource.Drawable.Download);

        var title = context.GetString(Resource.String.SideloadDownloadProgressNotificationTitle)!;
        // With manifest null, the plain description is loaded; otherwise the format string
        // receives the manifest's VersionName as its argument.
        var description = manifest == null ? context.GetString(Resource.String.SideloadDownloadProgressNotificationDescription)! : context.GetString(Resource.String.SideloadDownloadProgressNotificationDescriptionFormat, manifest.App.VersionName)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        // Determinate bar with maximum 100, so a progress of 40 draws the bar 40 percent full.
        // Values are passed through unchecked.
        builder.SetProgress(100, progress, false);

        var intent = new Intent(context, typeof(Sideload.SideloadManagementActivity));
        intent.PutExtra("action", (int) Sideload.SideloadManagementActivity.Action.Downloading);

        // Because of UpdateCurrent below, a post without a manifest replaces the extras of the
        // existing PendingIntent and drops a manifest attached by an earlier post.
        if (manifest != null)
        {
            var manifestJson = manifest.ToJson();
            intent.PutExtra("sideloadManifest", manifestJson.ToString());
        }

        var pendingIntent = PendingIntent.GetActivity(context, SideloadDownloadProgressNotificationId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var cancelTitle = context.GetString(Resource.String.CancelActionTitle)!;
        var cancelIntent = new Intent(context, typeof(Sideload.CancelDownloadBroadcastReceiver));
        // The cancel button broadcasts to CancelDownloadBroadcastReceiver and reuses ID 15 as
        // request code. It stays separate from the content PendingIntent because one starts an
        // activity and the other sends a broadcast.
        var cancelPendingIntent = PendingIntent.GetBroadcast(context, SideloadDownloadProgressNotificationId, cancelIntent, PendingIntentFlags.Immutable);

        builder.AddAction(Resource.Drawable.Cancel, cancelTitle, cancelPendingIntent);

        var notification = builder.Build();

        return (SideloadDownloadProgressNotificationId, notification);
    }

    /// <summary>
    /// Posts the built notification under ID 15, so calling again with a higher progress updates
    /// the same entry in place.
    /// </summary>
    internal void ShowSideloadDownloadProgressNotification(Sideload.SideloadManifest? manifest = null, int progress = 0)
    {
        var (synchronizationId, notification) = CreateSideloadDownloadProgressNotification(manifest, progress);

        notificationManager.Notify(synchronizationId, notification);
    }

    internal void DismissSideloadDownloadProgressNotification()
    {
        notificationManager.Cancel(SideloadDownloadProgressNotificationId);
    }

    /// <summary>
    /// Uses the shared status ID, so an error replaces a ready-to-install notice and the reverse.
    /// Its tap opens the management activity with the Download action but no manifest, and with
    /// UpdateCurrent the shared PendingIntent loses any manifest extra set by an install-ready
    /// post.
    /// </summary>
    internal void ShowSideloadDownloadErrorNotification()
    {
        var builder = new NotificationCompat.Builder(context, "sideload");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.SideloadDownloadErrorNotificationTitle)!;
        var description = context.GetString(Resource.String.SideloadDownloadErrorNotificationDescription)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        var intent = new Intent(context, typeof(Sideload.SideloadManagementActivity));
        intent.PutExtra("action", (int) Sideload.SideloadManagementActivity.Action.Download);

        var pendingIntent = PendingIntent.GetActivity(context, SideloadDownloadStatusNotificationId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(SideloadDownloadStatusNotificationId, notification);
    }

    /// <summary>
    /// Tapping opens the management activity with the Install action and the manifest JSON under
    /// the same extra keys used by the other sideload notifications.
    /// </summary>
    internal void ShowSideloadInstallReadyNotification(Sideload.SideloadManifest manifest)
    {
        var builder = new NotificationCompat.Builder(context, "sideload");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Download);

        var title = context.GetString(Resource.String.SideloadInstallReadyNotificationTitle)!;
        var description = context.GetString(Resource.String.SideloadInstallReadyNotificationDescriptionFormat, manifest.App.VersionName)!;

        builder.SetContentTitle(title);
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        var intent = new Intent(context, typeof(Sideload.SideloadManagementActivity));
        intent.PutExtra("action", (int) Sideload.SideloadManagementActivity.Action.Install);

        var manifestJson = manifest.ToJson();
        intent.PutExtra("sideloadManifest", manifestJson.ToString());

        var pendingIntent = PendingIntent.GetActivity(context, SideloadDownloadStatusNotificationId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(SideloadDownloadStatusNotificationId, notification);
    }

    /// <summary>
    /// Cancels whichever of the error or install-ready notifications is showing under the shared
    /// status ID.
    /// </summary>
    internal void DismissSideloadDownloadStatusNotification()
    {
        notificationManager.Cancel(SideloadDownloadStatusNotificationId);
    }

    /// <summary>
    /// Tapping opens the global preferences screen without a preemtive action extra.
    /// </summary>
    internal void ShowDisabledOnRoamingNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Warning);

        var title = context.GetString(Resource.String.DisabledOnRoamingNotificationTitle)!;
        builder.SetContentTitle(title);

        var description = context.GetString(Resource.String.DisabledOnRoamingNotificationDescription)!;
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        var intent = new Intent(context, typeof(Preferences.GlobalPreferencesActivity));
        var pendingIntent = PendingIntent.GetActivity(context, DisabledOnRoamingNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(DisabledOnRoamingNotificationId, notification);
    }

    internal void DismissDisabledOnRoamingNotification()
    {
        notificationManager.Cancel(DisabledOnRoamingNotificationId);
    }

    /// <summary>
    /// Tapping opens the messages screen.
    /// </summary>
    internal void ShowInactiveSubscriptionNotification()
    {
        var builder = new NotificationCompat.Builder(context, "error");
        builder.SetOnlyAlertOnce(true);
        builder.SetAutoCancel(true);
        builder.SetSmallIcon(Resource.Drawable.Error);

        var title = context.GetString(Resource.String.InactiveSubscriptionNotificationTitle)!;
        builder.SetContentTitle(title);

        var description = context.GetString(Resource.String.InactiveSubscriptionNotificationDescription)!;
        builder.SetContentText(description);

        var style = new NotificationCompat.BigTextStyle();
        style.SetBigContentTitle(title);
        style.BigText(description);
        builder.SetStyle(style);

        builder.SetDefaults(NotificationCompat.DefaultSound);

        var intent = new Intent(context, typeof(Messages.MessagesActivity));
        var pendingIntent = PendingIntent.GetActivity(context, InactiveSubscriptionNotificationId, intent, PendingIntentFlags.Immutable);
        builder.SetContentIntent(pendingIntent);

        var notification = builder.Build();

        notificationManager.Notify(InactiveSubscriptionNotificationId, notification);
    }

    internal void DismissInactiveSubscriptionNotification()
    {
        notificationManager.Cancel(InactiveSubscriptionNotificationId);
    }

    /// <summary>
    /// Re-posts each active notification of this app that can be rebuilt from its ID alone, so its
    /// text is reloaded from resources in the current locale. Because the Show methods reuse the
    /// same IDs and set only-alert-once, entries update in place without sound.
    /// </summary>
    internal void RefreshNotificationsLocale()
    {
        // GetActiveNotifications is called once and returns this app's posted notifications, so
        // reposting during the loop does not change the list being walked. IDs 1000 to 1999 from
        // background processing are recognized and left untouched.
        foreach (var notification in notificationManager.GetActiveNotifications().Select(n => n.Id))
        {
            // Each ID maps to the Show method that posts it; branch order does not matter because
            // every value is distinct.
            if (notification == NoProxyEmailAccountNotificationId)
            {
                ShowNoProxyEmailAccountNotification();
            }
            else if (notification == ReadContactsPermissionNeededNotificationId)
            {
                ShowReadContactsPermissionNeededNotification();
            }
            else if (notification == SendSmsPermissionNeededNotificationId)
            {
                ShowSendSmsPermissionNeededNotification();
            }
            else if (notification == SendMmsPermissionNeededNotificationId)
            {
                ShowSendMmsPermissionNeededNotification();
            }
            else if (notification == ConfigurationsStateNotificationId)
            {
                // Reposting keeps the notification ongoing and rebuilds its deactivate-all action
                // label in the new language.
                ShowConfigurationsActiveNotification();
            }
            else if (notification == ReadPhoneStatePermissionNeededNotificationId)
            {
                ShowReadPhoneStatePermissionNeededNotification();
            }
            else if (notification == BatteryOptimizationsEnabledNotificationId)
            {
                ShowBatteryOptimizationsEnabledNotification();
            }
            else if (notification == ForwardingQuotaDepletedNotificationId)
            {
                ShowForwardingQuotaDepletedNotification();
            }
            else if (notification == ForwardingQuotaLowNotificationId)
            {
                ShowForwardingQuotaLowNotification();
            }
            else if (notification == ReadCallLogPermissionNeededNotificationId)
            {
                ShowReadCallLogPermissionNeededNotification();
            }
            else if (notification == ReadSmsPermissionNeededNotificationId)
            {
                ShowReadSmsPermissionNeededNotification();
            }
            else if (notification == DisableAutoRetrieveNotificationId)
            {
                ShowDisableAutoRetrieveNotification();
            }
            else if (notification == SideloadCheckingNotificationId)
            {
                // Ignore.
            }
            else if (notification == SideloadAvailableNotificationId)
            {
                // Ignore.
            }
            else if (notification == SideloadDownloadProgressNotificationId)
            {
                // Ignore.
            }
            else if (notification == SideloadDownloadStatusNotificationId)
            {
                // Ignore.
            }
            else if (notification == DisabledOnRoamingNotificationId)
            {
                // The sideload branches above are not rebuilt: the available, progress and
                // install-ready notices need a manifest or progress value that the ID does not
                // give, and the checking notice has no Show method here.
                ShowDisabledOnRoamingNotification();
            }
            else if (notification == InactiveSubscriptionNotificationId)
            {
                // Re-posts the inactive subscription notice in the current language.
                ShowInactiveSubscriptionNotification();
            }
            else if (notification >= BackgroundProcessingNotificationIdOffset && notification < BackgroundProcessingNotificationIdOffset + RandomNotificationIdOffsetMax)
            {
                // Ignore.
            }
            else
            {
                // Any active notification whose ID matches none of the branches above ends here and
                // stops the loop, so every new notification ID needs its own branch before this
                // method runs.
                throw new InvalidOperationException("Unexpected notification ID");
            }
        }
    }
}
