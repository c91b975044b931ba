// Stand-in for Android.Content.ISharedPreferences and its editor: key-value settings kept in an XML file under the app's shared_prefs folder.
using System.Xml.Linq;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0
	}

	public interface ISharedPreferences : Android.Runtime.IJavaObject
	{
		bool GetBoolean (string? key, bool defValue);

		ISharedPreferencesEditor? Edit ();
	}

	public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
	{
		ISharedPreferencesEditor? PutBoolean (string? key, bool value);

		bool Commit ();

		void Apply ();
	}

	sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> opened = new Dictionary<string, SharedPreferences> ();

		readonly string path;
		readonly Dictionary<string, bool> values = new Dictionary<string, bool> ();

		SharedPreferences (string path)
		{
			this.path = path;
			if (!System.IO.File.Exists (path))
				return;
			foreach (var element in XDocument.Load (path).Root!.Elements ("boolean"))
				values [(string) element.Attribute ("name")!] = (bool) element.Attribute ("value")!;
		}

		/// <summary>One object per file for the whole process, as Android keeps them.</summary>
		internal static SharedPreferences Open (string path)
		{
			lock (opened) {
				if (!opened.TryGetValue (path, out var preferences))
					opened [path] = preferences = new SharedPreferences (path);
				return preferences;
			}
		}

		public bool GetBoolean (string? key, bool defValue)
		{
			lock (values)
				return key != null && values.TryGetValue (key, out var value) ? value : defValue;
		}

		public ISharedPreferencesEditor Edit () => new Editor (this);

		void Save (Dictionary<string, bool> changes)
		{
			lock (values) {
				foreach (var change in changes)
					values [change.Key] = change.Value;
				var map = new XElement ("map", values.Select (pair => new XElement ("boolean",
					new XAttribute ("name", pair.Key), new XAttribute ("value", pair.Value ? "true" : "false"))));
				System.IO.Directory.CreateDirectory (System.IO.Path.GetDirectoryName (path)!);
				new XDocument (map).Save (path);
			}
		}

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences preferences;
			readonly Dictionary<string, bool> changes = new Dictionary<string, bool> ();

			public Editor (SharedPreferences preferences)
			{
				this.preferences = preferences;
			}

			public ISharedPreferencesEditor PutBoolean (string? key, bool value)
			{
				if (key != null)
					changes [key] = value;
				return this;
			}

			public bool Commit ()
			{
				preferences.Save (changes);
				return true;
			}

			public void Apply () => preferences.Save (changes);
		}
	}
}
