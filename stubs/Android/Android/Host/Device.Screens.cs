// Stand-in for the phone's screen: the app's main thread, its activity stack, launching, results, back, and the dialogs, menus and action modes on show.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Host
{
	public static partial class Device
	{
		static readonly List<Activity> activities = new List<Activity> ();
		static readonly List<Dialog> dialogs = new List<Dialog> ();
		static readonly Queue<Action> mainThreadSteps = new Queue<Action> ();
		static bool onMainThread;

		/// <summary>The app's activities, the bottom of the back stack first.</summary>
		public static IReadOnlyList<Activity> Activities => activities;

		/// <summary>The activity on show: the top of the back stack.</summary>
		public static Activity? TopActivity => activities.Count == 0 ? null : activities [activities.Count - 1];

		/// <summary>The dialogs on show, the oldest first.</summary>
		public static IReadOnlyList<Dialog> Dialogs => dialogs;

		/// <summary>
		/// Another app's screen, for an intent no activity of the app takes (a browser, a share sheet,
		/// a contact or document picker): the device answers with what that app gives back; null, or
		/// no answer, is the user going back from it.
		/// </summary>
		public static Func<Intent, (Result Code, Intent? Data)?>? OtherApp { get; set; }

		/// <summary>
		/// Runs a step on the app's main thread (a tap, a launch, back), then each step it posted, in
		/// order, then lays out what shows; a step posted while one runs waits for it to end, as
		/// Android's message queue does. One thread at a time is the main thread: another thread (a
		/// system service reporting to the app while a worker waits for it) waits until it is free.
		/// </summary>
		public static void RunOnMainThread (Action step)
		{
			lock (mainThreadSteps)
				RunSteps (step);
		}

		static void RunSteps (Action step)
		{
			mainThreadSteps.Enqueue (step);
			if (onMainThread)
				return;
			onMainThread = true;
			try {
				while (mainThreadSteps.Count > 0) {
					while (mainThreadSteps.Count > 0)
						mainThreadSteps.Dequeue () ();
					// A frame: the windows on show are laid out.
					if (TopActivity?.ContentView is View content)
						LayOut (content);
					foreach (var dialog in dialogs.ToArray ())
						if (dialog.ContentView is View view)
							LayOut (view);
				}
			} catch {
				// The app crashed: what it had posted never runs.
				mainThreadSteps.Clear ();
				throw;
			} finally {
				onMainThread = false;
			}
		}

		/// <summary>Starts an activity as the launcher, a notification or a shortcut does: no activity waits for its result.</summary>
		public static void LaunchActivity (Intent intent) => RunOnMainThread (() => Launch (intent, null));

		/// <summary>Notification and shortcut taps (the system part of the device) start their activities here.</summary>
		static readonly Action<Intent> systemStartsActivities = StartActivityHook = LaunchActivity;

		/// <summary>Starts the activity an intent names; onResult gets its result when it finishes.</summary>
		internal static void StartActivity (Intent intent, Action<Result, Intent?>? onResult) => RunOnMainThread (() => Launch (intent, onResult));

		static void Launch (Intent intent, Action<Result, Intent?>? onResult)
		{
			var top = TopActivity;
			var type = ActivityType (intent);
			if (type == null) {
				Print ($"other app: {intent.Action} {intent.Data}");
				top?.PerformPause ();
				var answer = OtherApp?.Invoke (intent);
				// A read grant that comes with the answer lets the app read that one content URI.
				if (answer?.Data is Intent { Data: global::Android.Net.Uri granted } data && (data.Flags & ActivityFlags.GrantReadUriPermission) != 0)
					GrantedUris.Add (granted);
				onResult?.Invoke (answer?.Code ?? Result.Canceled, answer?.Data);
				top?.PerformResume ();
				return;
			}
			var attribute = type.GetCustomAttribute<ActivityAttribute> ();
			if (top != null && top.GetType () == type && attribute?.LaunchMode == global::Android.Content.PM.LaunchMode.SingleTop) {
				// singleTop: the activity on show takes the intent instead of a new instance.
				top.PerformPause ();
				top.PerformNewIntent (intent);
				top.PerformResume ();
				return;
			}
			if ((intent.Flags & ActivityFlags.ClearTask) != 0) {
				// The task is cleared: its activities go, top first, and none hands back a result.
				for (var i = activities.Count - 1; i >= 0; i--) {
					var old = activities [i];
					activities.RemoveAt (i);
					old.FinishNow ();
					Print ($"finished {old.GetType ().Name}");
				}
				top = null;
			}
			var activity = (Activity) Activator.CreateInstance (type, nonPublic: true)!;
			activity.Intent = intent;
			activity.ResultTarget = onResult;
			top?.PerformPause ();
			activities.Add (activity);
			Print ($"screen {type.Name}");
			activity.PerformCreate (null);
			if (!activity.IsFinishing) {
				activity.PerformStart ();
				activity.PerformPostCreate (null);
				activity.PerformResume ();
			}
			if (top != null) {
				top.PerformStop ();
				// noHistory: the activity leaves the stack as soon as the user leaves it.
				if (top.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true)
					top.Finish ();
			}
		}

		static readonly List<(Type Activity, IntentFilter Filter)> manifestActivities = new List<(Type, IntentFilter)> ();

		/// <summary>Registers the [IntentFilter]s of the activities an app assembly declares for its manifest ([Activity]), as installing the app does.</summary>
		public static void RegisterManifestActivities (Assembly assembly)
		{
			foreach (var type in assembly.GetTypes ().Where (t => t.GetCustomAttribute<ActivityAttribute> () != null))
				foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute> ())
					manifestActivities.Add ((type, new IntentFilter (filter)));
		}

		/// <summary>
		/// The app's activity for an intent: the class it names, else (an implicit intent) the first
		/// activity whose filter matches it and takes the default category, as startActivity resolves.
		/// </summary>
		static Type? ActivityType (Intent intent)
		{
			var type = intent.ComponentType;
			if (type != null)
				return typeof (Activity).IsAssignableFrom (type) ? type : null;
			return manifestActivities.FirstOrDefault (a => a.Filter.HasCategory (Intent.CategoryDefault) && a.Filter.Matches (intent)).Activity;
		}

		/// <summary>Takes a finishing activity off the stack; its result goes to whoever started it, before the activity under it shows again.</summary>
		internal static void Remove (Activity activity)
		{
			if (!activities.Contains (activity))
				return;
			var wasTop = activity == TopActivity;
			activity.PerformPause ();
			activities.Remove (activity);
			activity.DeliverResult ();
			if (wasTop && TopActivity is Activity next) {
				next.PerformStart ();
				next.PerformResume ();
			}
			activity.PerformStop ();
			activity.PerformDestroy ();
			Print ($"finished {activity.GetType ().Name}");
		}

		/// <summary>The back key: it cancels the top dialog when it may be cancelled, else ends an action mode, else goes to the top activity.</summary>
		public static void Back () => RunOnMainThread (() => {
			if (dialogs.Count > 0) {
				dialogs [dialogs.Count - 1].OnBackPressed ();
				return;
			}
			if (TopActivity is AndroidX.AppCompat.App.AppCompatActivity compat && compat.FinishSupportActionMode ())
				return;
			TopActivity?.OnBackPressed ();
		});

		/// <summary>The menu on show: the top activity's action mode menu while one is on, else its options menu; PerformIdentifierAction taps an item.</summary>
		public static IMenu? Menu => TopActivity is AndroidX.AppCompat.App.AppCompatActivity { SupportActionMode: AndroidX.AppCompat.View.ActionMode mode } ? mode.Menu : TopActivity?.OptionsMenu;

		/// <summary>The view tree an activity shows (what it set with SetContentView).</summary>
		public static View? ContentView (Activity activity) => activity.ContentView;

		/// <summary>The view tree a dialog shows.</summary>
		public static View? ContentView (Dialog dialog) => dialog.ContentView;

		internal static void DialogShown (Dialog dialog)
		{
			dialogs.Add (dialog);
			Print ($"dialog {dialog.GetType ().Name}");
		}

		internal static void DialogDismissed (Dialog dialog) => dialogs.Remove (dialog);
	}
}
