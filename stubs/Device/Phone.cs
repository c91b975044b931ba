// Stand-in for the phone: installs the app from its manifest and attributes, starts it, and carries out what its user and the network do.
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidDevice = Android.Host.Device;

namespace Taltedex.DeviceProgram
{
	public sealed partial class Phone
	{
		static readonly XNamespace AndroidNamespace = "http://schemas.android.com/apk/res/android";
		readonly Action<string> output;
		readonly Dictionary<string, Action<string []>> commands;
		Type? launcher;

		public Phone (string dataDirectory, Action<string> output)
		{
			Directory.CreateDirectory (dataDirectory);
			AndroidDevice.DataDirectory = dataDirectory;
			AndroidDevice.LoadGrants ();
			this.output = output;
			AndroidDevice.Output += output;
			commands = new Dictionary<string, Action<string []>> {
				["screen"] = _ => PrintScreen (),
				["tap"] = a => Tap (string.Join (' ', a.Skip (1)), false),
				["long"] = a => Tap (string.Join (' ', a.Skip (1)), true),
				["type"] = a => Type (a [1], string.Join (' ', a.Skip (2))),
				["menu"] = a => SelectMenuItem (a [1]),
				["button"] = a => PressButton (a [1]),
				["back"] = _ => AndroidDevice.Back (),
				["notifications"] = _ => PrintNotifications (),
				["notification"] = a => AndroidDevice.RunOnMainThread (() => AndroidDevice.Notifications [int.Parse (a [1])].Tap (a.Length > 2 ? int.Parse (a [2]) : null)),
				["clipboard"] = _ => output ($"clipboard: {AndroidDevice.Clipboard}"),
				["toasts"] = _ => AndroidDevice.Toasts.ForEach (t => output ($"toast: {t}")),
				// Work runs off the main thread, as WorkManager's does, so what reports to a waiting worker gets through.
				["work"] = _ => output ($"work run: {AndroidDevice.RunDueWork ()}"),
				["sim"] = a => AndroidDevice.Sims.Add (new AndroidDevice.Sim (int.Parse (a [1]), a [2], a [3]) { Roaming = a.Length > 4 && a [4] == "roaming" }),
				["contact"] = a => AndroidDevice.AddContact (string.Join (' ', a.Skip (1).Take (a.Length - 2)), a [^1]),
				["sms"] = a => AndroidDevice.RunOnMainThread (() => AndroidDevice.ReceiveSms (a [1], string.Join (' ', a.Skip (2).TakeWhile ((w, i) => !(i == a.Length - 3 && a.Length > 3 && IsSim (w)))), SimArgument (a, 3))),
				["call"] = a => AndroidDevice.RunOnMainThread (() => AndroidDevice.ReceiveCall (a [1], a.Length > 2 ? int.Parse (a [2]) : null)),
				["boot"] = _ => AndroidDevice.RunOnMainThread (() => AndroidDevice.Boot ()),
				["locale"] = _ => AndroidDevice.RunOnMainThread (() => AndroidDevice.SendBroadcast (new Intent (Intent.ActionLocaleChanged))),
				["shortcut"] = a => AndroidDevice.LaunchActivity (AndroidDevice.Shortcuts.Where ((s, i) => a [1] == s.Id || a [1] == i.ToString ()).First ().Intent),
				["outbox"] = _ => AndroidDevice.Outbox.ToList ().ForEach (m => output ($"outbox: {m.Kind} sim {m.SubscriptionId} to {m.To}: {m.Content}")),
			};
			AddMmsCommands ();
			AddMailCommands ();
			AddUpdateCommands ();
		}

		// Each part of the phone (the carrier's MMS, the mail service, the update server) adds its
		// commands and starts its side in a file of its own.
		partial void AddMmsCommands ();
		partial void AddMailCommands ();
		partial void AddUpdateCommands ();
		partial void InstallMms ();
		partial void InstallMail ();
		partial void InstallUpdates ();

		/// <summary>Installs the app (its manifest, providers and receivers), creates its application and launches its main activity.</summary>
		public void Start ()
		{
			var manifest = XDocument.Load (Path.Combine (AppContext.BaseDirectory, "AndroidManifest.xml")).Root!;
			AndroidDevice.PackageName = (string) manifest.Attribute ("package")!;
			var assemblies = new [] { Assembly.Load ("TaltedexAndroidCore"), Assembly.Load ("TaltedexAndroidIndependent") };
			Com.Google.Mms.JavaLibrary.Register ();
			var applicationName = (string) manifest.Element ("application")!.Attribute (AndroidNamespace + "name")!;
			var applicationType = assemblies.SelectMany (a => a.GetTypes ()).Single (t => JavaName (t) == applicationName);
			var application = (Application) Activator.CreateInstance (applicationType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null)!;
			AndroidDevice.Application = application;
			foreach (var assembly in assemblies) {
				AndroidDevice.RegisterManifestReceivers (assembly);
				AndroidDevice.RegisterManifestActivities (assembly);
				foreach (var type in assembly.GetTypes ()) {
					if (type.GetCustomAttribute<ContentProviderAttribute> () is ContentProviderAttribute provider)
						foreach (var authority in provider.Authorities)
							ContentResolver.RegisterProvider (authority, (ContentProvider) Activator.CreateInstance (type, true)!);
					if (type.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true)
						launcher = type;
				}
			}
			ContentResolver.RegisterProvider (ContactsProvider.Authority, new ContactsProvider ());
			AndroidDevice.OtherApp = OtherApp;
			InstallMms ();
			InstallMail ();
			InstallUpdates ();
			AndroidDevice.RunOnMainThread (application.OnCreate);
			AndroidDevice.LaunchActivity (new Intent ("android.intent.action.MAIN", null, application, launcher!));
		}

		/// <summary>Carries out one command line; an unknown command says so.</summary>
		public void Execute (string line)
		{
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			if (commands.TryGetValue (words [0], out var command))
				command (words);
			else
				output ($"unknown command: {words [0]}");
		}

		/// <summary>The name Android knows a class by: its namespace lower-cased, then its name.</summary>
		static string JavaName (Type type) => type.Namespace?.ToLowerInvariant () + "." + type.Name;

		static bool IsSim (string word) => int.TryParse (word, out var id) && AndroidDevice.Sims.Any (s => s.Id == id);

		static int? SimArgument (string [] words, int minimumLength) => words.Length > minimumLength && IsSim (words [^1]) ? int.Parse (words [^1]) : null;

		/// <summary>Another app answering an intent: the device's pickers give the newest contact and a document in the data folder, a viewer reads content it is given; anything else is shown and left.</summary>
		(Result Code, Intent? Data)? OtherApp (Intent intent)
		{
			switch (intent.Action) {
			case Intent.ActionPick when AndroidDevice.Contacts.Count > 0:
				var contact = AndroidDevice.Contacts [^1];
				return (Result.Ok, new Intent ().SetData (global::Android.Net.Uri.Parse ($"content://{ContactsProvider.Authority}/data/{contact.DataId}")).AddFlags (ActivityFlags.GrantReadUriPermission));
			case Intent.ActionCreateDocument:
			case Intent.ActionOpenDocument:
				var documents = Path.Combine (AndroidDevice.DataDirectory, "Documents");
				Directory.CreateDirectory (documents);
				return (Result.Ok, new Intent ().SetData (global::Android.Net.Uri.Parse ("file://" + Path.Combine (documents, "configurations.json"))));
			case Intent.ActionChooser when intent.Extras?.Get<Intent?> (Intent.ExtraIntent, null) is Intent target:
				// The share sheet: shows what is shared; the user goes back from it. A shared file is read
				// through the app's provider, as the app shared to would.
				output ($"share sheet \"{intent.GetStringExtra (Intent.ExtraTitle)}\": {target.Action} {target.Type} {target.GetStringExtra (Intent.ExtraText)}");
				if (target.Extras?.Get<string []?> (Intent.ExtraEmail, null) is string [] addresses)
					output ($"share sheet addressed to {string.Join (", ", addresses)}");
				if (target.Extras?.Get<global::Android.Net.Uri?> (Intent.ExtraStream, null) is global::Android.Net.Uri stream)
					using (var content = AndroidDevice.Application!.ContentResolver!.OpenInputStream (stream)!) {
						var copy = new MemoryStream ();
						content.CopyTo (copy);
						output ($"other app read {stream}: {copy.Length} bytes");
					}
				return null;
			case Intent.ActionView when intent.Data?.Scheme == "content":
				// A viewer reads what it is given to show.
				using (var content = AndroidDevice.Application.ContentResolver!.OpenInputStream (intent.Data)!) {
					var shown = new MemoryStream ();
					content.CopyTo (shown);
					output ($"viewer: {intent.Type}, {shown.Length} bytes");
				}
				return null;
			case global::Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations:
				AndroidDevice.IgnoringBatteryOptimizations = true;
				return (Result.Ok, null);
			}
			return null;
		}

		/// <summary>The windows on show, the top one last: the top activity, then its dialogs and the menu.</summary>
		IEnumerable<View> Windows ()
		{
			if (AndroidDevice.TopActivity is Activity activity && AndroidDevice.ContentView (activity) is View content)
				yield return content;
			foreach (var dialog in AndroidDevice.Dialogs)
				if (AndroidDevice.ContentView (dialog) is View view)
					yield return view;
		}

		void PrintScreen ()
		{
			output ($"activity: {AndroidDevice.TopActivity?.GetType ().Name ?? "none"}");
			foreach (var window in Windows ())
				PrintView (window, 1);
			if (AndroidDevice.Menu is IMenu menu)
				for (int i = 0; i < menu.Size (); i++)
					if (menu.GetItem (i) is IMenuItem item && item.IsVisible)
						output ($"  menu {IdName (item.ItemId)} \"{item.TitleFormatted}\"{(item.IsEnabled ? "" : " disabled")}");
		}

		void PrintView (View view, int depth)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			var line = new string (' ', depth * 2) + view.GetType ().Name;
			if (view.Id != View.NoId)
				line += " #" + IdName (view.Id);
			if (AndroidX.Preference.Preference.OfRow (view)?.Key is string key)
				line += " preference " + key;
			if (view is CompoundButton compound)
				line += compound.Checked ? " [x]" : " [ ]";
			if (view is ImageView image && image.ImageResource != 0)
				line += " <" + IdName (image.ImageResource) + ">";
			if (view is TextView text && !string.IsNullOrEmpty (text.Text))
				line += " \"" + text.Text.Replace ("\n", "\\n") + "\"";
			if (!view.Enabled)
				line += " disabled";
			output (line);
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					PrintView (group.GetChildAt (i)!, depth + 1);
		}

		static string IdName (int id) => ResourceTable.GetName (id)?.Name ?? id.ToString ();

		/// <summary>The visible views of the windows on show, the top window first, whose id name, text or preference key is the target; "name:n" picks the n-th (from 1).</summary>
		View Find (string target)
		{
			var index = 1;
			var separator = target.LastIndexOf (':');
			if (separator > 0 && int.TryParse (target [(separator + 1)..], out var n)) {
				index = n;
				target = target [..separator];
			}
			var found = Windows ().Reverse ().SelectMany (Visible)
				.Where (v => v.Id != View.NoId && IdName (v.Id) == target || v is TextView t && t.Text == target || AndroidX.Preference.Preference.OfRow (v)?.Key == target).ToList ();
			if (found.Count < index)
				throw new InvalidOperationException ($"no view {target} on screen");
			return found [index - 1];
		}

		static IEnumerable<View> Visible (View view)
		{
			if (view.Visibility != ViewStates.Visible)
				yield break;
			yield return view;
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					foreach (var child in Visible (group.GetChildAt (i)!))
						yield return child;
		}

		void Tap (string target, bool longPress)
		{
			var view = Find (target);
			if (!view.Enabled)
				throw new InvalidOperationException ($"{target} is disabled");
			// As a touch does, the tap goes to the view, else to the nearest ancestor that takes it.
			AndroidDevice.RunOnMainThread (() => {
				for (var target = view; target != null; target = target.Parent as View)
					if ((longPress ? target.PerformLongClick () : target.PerformClick ()) || target is CompoundButton)
						break;
			});
		}

		void Type (string target, string text)
		{
			if (Find (target) is not EditText edit)
				throw new InvalidOperationException ($"{target} is not a text field");
			if (!edit.Enabled)
				throw new InvalidOperationException ($"{target} is disabled");
			AndroidDevice.RunOnMainThread (() => edit.Text = text);
		}

		void SelectMenuItem (string target)
		{
			var id = ResourceTable.GetIdentifier ("id", target);
			if (AndroidDevice.Menu is not IMenu menu || menu.FindItem (id) is not IMenuItem item || !item.IsVisible)
				throw new InvalidOperationException ($"no menu item {target}");
			AndroidDevice.RunOnMainThread (() => menu.PerformIdentifierAction (id, 0));
		}

		void PressButton (string which)
		{
			var type = which switch { "positive" => DialogButtonType.Positive, "negative" => DialogButtonType.Negative, _ => DialogButtonType.Neutral };
			var button = AndroidDevice.Dialogs.LastOrDefault () switch {
				AlertDialog dialog => dialog.GetButton ((int) type),
				_ => null,
			} ?? throw new InvalidOperationException ($"no {which} button on screen");
			AndroidDevice.RunOnMainThread (() => button.PerformClick ());
		}

		void PrintNotifications ()
		{
			var notifications = AndroidDevice.Notifications;
			for (int i = 0; i < notifications.Count; i++)
				output ($"notification {i}: {notifications [i].Notification}");
		}
	}
}
