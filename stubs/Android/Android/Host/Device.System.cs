// Stand-in for the phone's system services: the app's manifest facts, permission grants, broadcasts, activity starts, notifications, shortcuts and battery optimisation.
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Host
{
	public static partial class Device
	{
		static readonly XNamespace androidNamespace = "http://schemas.android.com/apk/res/android";

		/// <summary>The app's manifest, as the build copies it next to the assemblies.</summary>
		static readonly XElement? manifest = File.Exists (Path.Combine (AppContext.BaseDirectory, "AndroidManifest.xml"))
			? XDocument.Load (Path.Combine (AppContext.BaseDirectory, "AndroidManifest.xml")).Root : null;

		/// <summary>The permissions the app's manifest requests (its &lt;uses-permission&gt;).</summary>
		public static string [] RequestedPermissions { get; set; } = manifest?.Elements ("uses-permission")
			.Select (e => (string?) e.Attribute (androidNamespace + "name")).OfType<string> ().ToArray () ?? Array.Empty<string> ();

		/// <summary>The app's version, from the manifest's versionName and versionCode.</summary>
		public static string VersionName { get; set; } = (string?) manifest?.Attribute (androidNamespace + "versionName") ?? "1.0";
		public static long VersionCode { get; set; } = (long?) manifest?.Attribute (androidNamespace + "versionCode") ?? 1;

		/// <summary>
		/// The permissions a user must allow at run time; the others are granted when the manifest requests them.
		/// POST_NOTIFICATIONS is granted so, as before Android 13: the app asks for it only where
		/// OperatingSystem.IsAndroidVersionAtLeast(33) holds, which it never does off Android.
		/// </summary>
		static readonly string [] runtimePermissions = {
			Manifest.Permission.ReadCallLog, Manifest.Permission.ReadContacts,
			Manifest.Permission.ReadPhoneState, Manifest.Permission.ReadSms, Manifest.Permission.ReceiveMms,
			Manifest.Permission.ReceiveSms, Manifest.Permission.SendSms,
		};

		/// <summary>The runtime permissions the user has allowed.</summary>
		public static HashSet<string> GrantedPermissions { get; } = new HashSet<string> ();

		/// <summary>
		/// Answers a permission request as a user tapping Allow would: every permission the manifest
		/// requests is granted; one it doesn't request is denied, as Android does without asking.
		/// </summary>
		public static Permission [] GrantPermissions (string [] permissions)
		{
			var results = new Permission [permissions.Length];
			for (int i = 0; i < permissions.Length; i++) {
				var granted = RequestedPermissions.Contains (permissions [i]);
				if (granted && GrantedPermissions.Add (permissions [i]))
					SaveGrants ();
				results [i] = granted ? Permission.Granted : Permission.Denied;
				Print ($"permission {permissions [i]}: {(granted ? "granted" : "denied")}");
			}
			return results;
		}

		internal static Permission CheckPermission (string permission)
		{
			var granted = runtimePermissions.Contains (permission) ? GrantedPermissions.Contains (permission) : RequestedPermissions.Contains (permission);
			return granted ? Permission.Granted : Permission.Denied;
		}

		/// <summary>The content URIs another app's answer granted the app to read (FLAG_GRANT_READ_URI_PERMISSION).</summary>
		internal static HashSet<global::Android.Net.Uri> GrantedUris { get; } = new HashSet<global::Android.Net.Uri> ();

		/// <summary>What a system service does when the app lacks a permission it needs.</summary>
		internal static void EnforcePermission (string permission, string operation)
		{
			if (CheckPermission (permission) != Permission.Granted)
				throw new Java.Lang.SecurityException ($"{operation}: {PackageName} does not have {permission}.");
		}

		static bool ignoringBatteryOptimizations;

		/// <summary>Whether the user exempted the app from battery optimisations (Android's default: no); the phone keeps it.</summary>
		public static bool IgnoringBatteryOptimizations {
			get => ignoringBatteryOptimizations;
			set {
				ignoringBatteryOptimizations = value;
				SaveGrants ();
			}
		}

		static readonly List<(Type Receiver, IntentFilter Filter)> manifestReceivers = new List<(Type, IntentFilter)> ();

		/// <summary>Registers the receivers an app assembly declares for its manifest ([BroadcastReceiver]) with their [IntentFilter]s, as installing the app does.</summary>
		public static void RegisterManifestReceivers (Assembly assembly)
		{
			foreach (var type in assembly.GetTypes ().Where (t => t.GetCustomAttribute<BroadcastReceiverAttribute> () != null))
				foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute> ())
					manifestReceivers.Add ((type, new IntentFilter (filter)));
		}

		/// <summary>
		/// Delivers a broadcast on the main thread: an explicit intent to its receiver class, any other
		/// to every manifest receiver whose filter matches it. With a receiver permission, only an app that
		/// holds it receives the broadcast. Each delivery gets a new receiver, as Android makes one.
		/// Returns how many receivers got it.
		/// </summary>
		public static int SendBroadcast (Intent intent, Result resultCode = Result.Ok, string? receiverPermission = null)
		{
			if (receiverPermission != null && CheckPermission (receiverPermission) != Permission.Granted)
				return 0;
			var receivers = intent.ComponentType != null ? new [] { intent.ComponentType }
				: manifestReceivers.Where (r => r.Filter.Matches (intent)).Select (r => r.Receiver).Distinct ().ToArray ();
			foreach (var type in receivers)
				RunOnMainThread (() => {
					var receiver = (BroadcastReceiver) Activator.CreateInstance (type, true)!;
					receiver.ResultCode = resultCode;
					receiver.OnReceive (Application, intent);
				});
			return receivers.Length;
		}

		/// <summary>Starts an activity for an intent (a notification or shortcut tap); the screens part of the device sets it.</summary>
		public static Action<Intent>? StartActivityHook { get; set; }

		internal static void StartActivity (Intent intent)
		{
			if (StartActivityHook == null)
				throw new InvalidOperationException ("The device has no screens to start an activity on.");
			StartActivityHook (intent);
		}

		/// <summary>The notification channels the app created, by id.</summary>
		internal static Dictionary<string, NotificationChannel> NotificationChannels { get; } = new Dictionary<string, NotificationChannel> ();

		/// <summary>A notification the app shows, under its id.</summary>
		public sealed class PostedNotification
		{
			internal PostedNotification (int id, Notification notification)
			{
				Id = id;
				Notification = notification;
			}

			public int Id { get; }
			public Notification Notification { get; }

			/// <summary>Taps the notification (action null) or one of its actions, as a user would.</summary>
			public void Tap (int? action = null)
			{
				var intent = action == null ? Notification.ContentIntent : Notification.Actions [action.Value].ActionIntent;
				if (action == null && Notification.AutoCancel)
					CancelNotification (Id);
				intent?.Send ();
			}
		}

		static readonly List<PostedNotification> notifications = new List<PostedNotification> ();

		/// <summary>The notifications the app shows, oldest first.</summary>
		public static IReadOnlyList<PostedNotification> Notifications => notifications;

		/// <summary>
		/// Shows a notification, replacing the one with the same id. Android 14 drops it when the app
		/// may not post notifications or its channel doesn't exist.
		/// </summary>
		internal static void PostNotification (int id, Notification notification)
		{
			if (CheckPermission (Manifest.Permission.PostNotifications) != Permission.Granted) {
				Print ($"notification {id} not shown: notifications not allowed");
				return;
			}
			if (!NotificationChannels.ContainsKey (notification.ChannelId)) {
				Print ($"notification {id} not shown: no channel {notification.ChannelId}");
				return;
			}
			// The app posts from any thread, as Android's notification service takes calls from any.
			lock (notifications) {
				var index = notifications.FindIndex (n => n.Id == id);
				if (index >= 0)
					notifications [index] = new PostedNotification (id, notification);
				else
					notifications.Add (new PostedNotification (id, notification));
				Print ($"notification {id} {notification}");
			}
		}

		internal static void CancelNotification (int id)
		{
			lock (notifications)
				if (notifications.RemoveAll (n => n.Id == id) != 0)
					Print ($"notification {id} dismissed");
		}

		static readonly List<ShortcutInfo> shortcuts = new List<ShortcutInfo> ();

		/// <summary>The app's dynamic shortcuts, in the order they were first added.</summary>
		public static IReadOnlyList<ShortcutInfo> Shortcuts => shortcuts;

		/// <summary>Adds shortcuts; one whose id is there already replaces it in place.</summary>
		internal static void AddShortcuts (IEnumerable<ShortcutInfo> added)
		{
			foreach (var shortcut in added) {
				var index = shortcuts.FindIndex (s => s.Id == shortcut.Id);
				if (index >= 0)
					shortcuts [index] = shortcut;
				else
					shortcuts.Add (shortcut);
				Print ($"shortcut {shortcut.Id}: {shortcut.ShortLabel}");
			}
		}

		internal static void RemoveShortcuts (IEnumerable<string> ids)
		{
			foreach (var id in ids)
				if (shortcuts.RemoveAll (s => s.Id == id) != 0)
					Print ($"shortcut {id} removed");
		}
	}
}
