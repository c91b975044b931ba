// Stand-in for Android.App.NotificationManager, NotificationChannel and NotificationImportance: channels and posted notifications are kept on the device.
using Android.Service.Notification;

namespace Android.App
{
	public enum NotificationImportance
	{
		Low = 2,
		High = 4,
	}

	public class NotificationChannel : Java.Lang.Object
	{
		public NotificationChannel (string id, string? name, NotificationImportance importance)
		{
			Id = id;
			Name = name;
			Importance = importance;
		}

		internal string Id { get; }
		internal string? Name { get; }
		internal NotificationImportance Importance { get; }
		public string? Description { get; set; }
		public int LightColor { get; set; }
		internal bool ShouldShowLights { get; private set; }
		internal bool ShouldVibrate { get; private set; }

		public void EnableLights (bool lights) => ShouldShowLights = lights;
		public void EnableVibration (bool vibration) => ShouldVibrate = vibration;
	}

	public class NotificationManager : Java.Lang.Object
	{
		internal NotificationManager () { }

		/// <summary>Creating a channel again with its id updates its name and description.</summary>
		public void CreateNotificationChannel (NotificationChannel channel)
			=> global::Android.Host.Device.NotificationChannels [channel.Id] = channel;

		public void Notify (int id, Notification notification) => global::Android.Host.Device.PostNotification (id, notification);

		public void Cancel (int id) => global::Android.Host.Device.CancelNotification (id);

		public StatusBarNotification [] GetActiveNotifications ()
			=> global::Android.Host.Device.Notifications.Select (n => new StatusBarNotification (n.Id, n.Notification)).ToArray ();
	}
}
