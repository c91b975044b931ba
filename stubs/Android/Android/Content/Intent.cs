// Stand-in for Android.Content.Intent and ActivityFlags: what to do (action, data, type, categories, flags), to which class, with its extras.
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		GrantReadUriPermission = 0x00000001,
		ClearTask = 0x00008000,
		ExcludeFromRecents = 0x00800000,
		NewTask = 0x10000000
	}

	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionPick = "android.intent.action.PICK";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
		public const string ActionCreateDocument = "android.intent.action.CREATE_DOCUMENT";
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
		public const string ActionLocaleChanged = "android.intent.action.LOCALE_CHANGED";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string CategoryOpenable = "android.intent.category.OPENABLE";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		readonly List<string> categories = new List<string> ();
		Bundle? extras;

		public Intent () { }

		public Intent (string? action)
		{
			Action = action;
		}

		public Intent (string? action, global::Android.Net.Uri? uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent (Context packageContext, System.Type type)
		{
			ComponentType = type;
		}

		public Intent (string? action, global::Android.Net.Uri? uri, Context packageContext, System.Type type)
		{
			Action = action;
			Data = uri;
			ComponentType = type;
		}

		/// <summary>The app's class the intent is sent to (an activity or a receiver), when it names one.</summary>
		internal System.Type? ComponentType { get; set; }

		public string? Action { get; set; }

		public global::Android.Net.Uri? Data { get; private set; }

		public string? Type { get; private set; }

		public ActivityFlags Flags { get; set; }

		public ICollection<string>? Categories => categories.Count == 0 ? null : categories.ToList ();

		/// <summary>A copy of the extras, or null when there are none.</summary>
		public Bundle? Extras {
			get {
				if (extras == null)
					return null;
				var copy = new Bundle ();
				copy.PutAll (extras);
				return copy;
			}
		}

		public static Intent CreateChooser (Intent target, string? title)
		{
			var chooser = new Intent (ActionChooser);
			chooser.PutExtra (ExtraIntent, target);
			chooser.PutExtra (ExtraTitle, title);
			return chooser;
		}

		public Intent SetAction (string? action)
		{
			Action = action;
			return this;
		}

		/// <summary>Sets the data and clears the type, as Android does.</summary>
		public Intent SetData (global::Android.Net.Uri? data)
		{
			Data = data;
			Type = null;
			return this;
		}

		/// <summary>Sets the type and clears the data, as Android does.</summary>
		public Intent SetType (string? type)
		{
			Type = type;
			Data = null;
			return this;
		}

		public Intent SetDataAndType (global::Android.Net.Uri? data, string? type)
		{
			Data = data;
			Type = type;
			return this;
		}

		public Intent AddFlags (ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public Intent AddCategory (string category)
		{
			if (!categories.Contains (category))
				categories.Add (category);
			return this;
		}

		Intent Put (string name, object? value)
		{
			extras ??= new Bundle ();
			extras.Put (name, value);
			return this;
		}

		public Intent PutExtra (string name, bool value) => Put (name, value);
		public Intent PutExtra (string name, int value) => Put (name, value);
		public Intent PutExtra (string name, long value) => Put (name, value);
		public Intent PutExtra (string name, string? value) => Put (name, value);
		public Intent PutExtra (string name, string[]? value) => Put (name, value);
		public Intent PutExtra (string name, long[]? value) => Put (name, value);
		public Intent PutExtra (string name, byte[]? value) => Put (name, value);
		public Intent PutExtra (string name, IParcelable? value) => Put (name, value);

		public Intent PutExtras (Bundle extras)
		{
			this.extras ??= new Bundle ();
			this.extras.PutAll (extras);
			return this;
		}

		public bool HasExtra (string? name) => extras != null && extras.ContainsKey (name);

		T Get<T> (string? name, T defaultValue) => extras == null ? defaultValue : extras.Get (name, defaultValue);

		public int GetIntExtra (string? name, int defaultValue) => Get (name, defaultValue);
		public long GetLongExtra (string? name, long defaultValue) => Get (name, defaultValue);
		public string? GetStringExtra (string? name) => Get<string?> (name, null);
		public long[]? GetLongArrayExtra (string? name) => Get<long[]?> (name, null);
		public byte[]? GetByteArrayExtra (string? name) => Get<byte[]?> (name, null);

		public void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) => dest.Write (this);
	}
}
