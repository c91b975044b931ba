// Stand-in for Android.Service.Notification.StatusBarNotification: one notification the app has showing.
namespace Android.Service.Notification
{
	public class StatusBarNotification : Java.Lang.Object
	{
		internal StatusBarNotification (int id, global::Android.App.Notification notification)
		{
			Id = id;
			Notification = notification;
		}

		public int Id { get; }
		public global::Android.App.Notification Notification { get; }
	}
}
