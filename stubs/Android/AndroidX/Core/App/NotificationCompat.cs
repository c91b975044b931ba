// Stand-in for AndroidX.Core.App.NotificationCompat: its Builder and BigTextStyle fill in an Android.App.Notification.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
	public class NotificationCompat : Java.Lang.Object
	{
		NotificationCompat () { }

		public const int DefaultSound = 1;

		public abstract class Style : Java.Lang.Object
		{
			internal abstract void Apply (Notification notification);
		}

		public class BigTextStyle : Style
		{
			string? bigContentTitle;
			string? bigText;

			public BigTextStyle () { }

			public BigTextStyle SetBigContentTitle (string? title)
			{
				bigContentTitle = title;
				return this;
			}

			public BigTextStyle BigText (string? text)
			{
				bigText = text;
				return this;
			}

			internal override void Apply (Notification notification)
			{
				notification.BigTitle = bigContentTitle;
				notification.BigText = bigText;
			}
		}

		public class Builder : Java.Lang.Object
		{
			readonly Notification notification;
			readonly List<Notification.Action> actions = new List<Notification.Action> ();
			Style? style;

			public Builder (Context context, string channelId)
			{
				notification = new Notification { ChannelId = channelId };
			}

			Builder Set (Action<Notification> set)
			{
				set (notification);
				return this;
			}

			public Builder SetContentTitle (string? title) => Set (n => n.Title = title);
			public Builder SetContentText (string? text) => Set (n => n.Text = text);
			public Builder SetSmallIcon (int icon) => Set (n => n.SmallIcon = icon);
			public Builder SetOngoing (bool ongoing) => Set (n => n.Ongoing = ongoing);
			public Builder SetAutoCancel (bool autoCancel) => Set (n => n.AutoCancel = autoCancel);
			public Builder SetContentIntent (PendingIntent? intent) => Set (n => n.ContentIntent = intent);
			public Builder SetProgress (int max, int progress, bool indeterminate) => Set (n => n.ProgressBar = (max, progress, indeterminate));

			/// <summary>Sound and vibration defaults: nothing is played.</summary>
			public Builder SetDefaults (int defaults) => this;

			/// <summary>Alerting is sound and vibration: nothing is played.</summary>
			public Builder SetOnlyAlertOnce (bool onlyAlertOnce) => this;

			public Builder SetStyle (Style? style)
			{
				this.style = style;
				return this;
			}

			public Builder AddAction (int icon, string? title, PendingIntent? intent)
			{
				actions.Add (new Notification.Action (icon, title, intent));
				return this;
			}

			/// <summary>
			/// Every call returns the same Notification, which later setters still change. AndroidX
			/// builds a new one each time.
			/// </summary>
			public Notification Build ()
			{
				style?.Apply (notification);
				notification.Actions = actions.ToArray ();
				return notification;
			}
		}
	}
}
