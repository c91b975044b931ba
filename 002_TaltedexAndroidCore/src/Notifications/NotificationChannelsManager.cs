/*
 * Registers the app's notification channels with the system on Android 8.0 (API 26) and later,
 * taking each channel's name and description from localized string resources.
 * PrepareNotificationChannels checks the platform version, gets the NotificationManager and calls
 * one builder per channel: background work, errors and configurations state, plus sideload only
 * when a sideload handler exists. Each builder makes a channel with a fixed id and importance and
 * passes it to CreateNotificationChannel. Calling that again for an existing id updates its name
 * and description, which is why the locale-change receiver can simply run this again.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
namespace Taltedex.Android.Core.Notifications
{
    class NotificationChannelsManager
    {
        /// <summary>
        /// Fixed channel ids, internal so other classes in the assembly can post to a channel by
        /// the same id it was registered under.
        /// </summary>
        internal const string BackgroundWorkChannelId = "backgroundWork";
        internal const string ErrorChannelId = "error";
        internal const string ConfigurationsStateChannelId = "configurationsState";
        internal const string SideloadChannelId = "sideload";
        Context context;
        internal NotificationChannelsManager(Context context)
        {
            this.context = context;
        }
        internal void PrepareNotificationChannels()
        {
            // NotificationChannel exists only from API 26, so on older devices this method does
            // nothing.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
                UpdateBackgroundWorkChannel(notificationManager);
                UpdateErrorChannel(notificationManager);
                UpdateConfigurationsStateChannel(notificationManager);
                // The sideload channel is registered only when a sideload handler exists, so
                // builds without sideloading show no empty channel in system settings.
                if (Miscellaneous.GetSideloadHandler(context) != null)
                {
                    UpdateSideloadChannel(notificationManager);
                }
            }
        }
        void UpdateBackgroundWorkChannel(NotificationManager notificationManager)
        {
            var channelName = context.GetString(Resource.String.BackgroundWorkNotificationChannelName);
            var channelDescription = context.GetString(Resource.String.BackgroundWorkNotificationChannelDescription);
            // Low importance keeps background-work notifications silent, which matches the lights
            // and vibration being turned off below.
            var channelImportance = NotificationImportance.Low!;
            NotificationChannel channel = new(BackgroundWorkChannelId, channelName, channelImportance);
            channel.Description = channelDescription;
            channel.EnableLights(false);
            channel.EnableVibration(false);
            // For an id that already exists, the system updates only the name and description and
            // keeps the user's own choices for importance, lights and vibration.
            notificationManager.CreateNotificationChannel(channel);
        }
        void UpdateErrorChannel(NotificationManager notificationManager)
        {
            var channelName = context.GetString(Resource.String.ErrorsNotificationChannelName);
            var channelDescription = context.GetString(Resource.String.ErrorsNotificationChannelDescription);
            // High importance lets error notifications make a sound and appear as heads-up alerts,
            // with red lights and vibration enabled to match.
            var channelImportance = NotificationImportance.High!;
            NotificationChannel channel = new(ErrorChannelId, channelName, channelImportance);
            channel.Description = channelDescription;
            channel.EnableLights(true);
            channel.LightColor = (int)Color.Red;
            channel.EnableVibration(true);
            notificationManager.CreateNotificationChannel(channel);
        }
        void UpdateConfigurationsStateChannel(NotificationManager notificationManager)
        {
            var channelName = context.GetString(Resource.String.ConfigurationsStateNotificationChannelName);
            var channelDescription = context.GetString(Resource.String.ConfigurationsStateNotificationChannelDescription);
            var channelImportance = NotificationImportance.Low!;
            NotificationChannel channel = new(ConfigurationsStateChannelId, channelName, channelImportance);
            channel.Description = channelDescription;
            channel.EnableLights(false);
            channel.EnableVibration(false);
            notificationManager.CreateNotificationChannel(channel);
        }
        void UpdateSideloadChannel(NotificationManager notificationManager)
        {
            var channelName = context.GetString(Resource.String.SideloadNotificationChannelName);
            var channelDescription = context.GetString(Resource.String.SideloadNotificationChannelDescription);
            var channelImportance = NotificationImportance.Low!;
            NotificationChannel channel = new(SideloadChannelId, channelName, channelImportance);
            channel.Description = channelDescription;
            channel.EnableLights(false);
            channel.EnableVibration(false);
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
