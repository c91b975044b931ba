// Stand-in for the compiled resource table (resources.arsc): names, ids and values of the app's res/ files, read at run time.
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace Android.Content.Res
{
	/// <summary>
	/// The app's resources as the build leaves them next to the assemblies: R.txt (every name and
	/// the id aapt gave it), res/core (002's res/) and res/app (003's res/, overlaying it), and the
	/// manifest. Only the default configuration is read (folders without qualifiers).
	/// </summary>
	public static partial class ResourceTable
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		static readonly string [] layers = { "core", "app" };
		static readonly object gate = new object ();
		static string directory = AppContext.BaseDirectory;
		static Table? table;

		/// <summary>The folder holding R.txt, res/ and AndroidManifest.xml: the app's output folder unless the device sets another.</summary>
		public static string Directory {
			get => directory;
			set { lock (gate) { directory = value; table = null; } }
		}

		static Table Current {
			get { lock (gate) return table ??= new Table (directory); }
		}

		/// <summary>The id of a resource by type ("id", "layout", "string", "menu", "xml", ...) and name; 0 when there is none.</summary>
		public static int GetIdentifier (string type, string name)
		{
			// aapt names a style "Theme.Splash" Theme_Splash in R.txt.
			if (type == "style")
				name = name.Replace ('.', '_');
			return Current.Ids.TryGetValue ((type, name), out var id) ? id : 0;
		}

		/// <summary>The type and name of a resource id; null when there is none.</summary>
		public static (string Type, string Name)? GetName (int id)
			=> Current.Names.TryGetValue (id, out var name) ? name : null;

		/// <summary>The root element of an XML resource file (a layout, menu or xml resource).</summary>
		public static XElement LoadXml (int id)
		{
			var (type, name) = Find (id);
			if (!Current.Files.TryGetValue ((type, name.ToLowerInvariant ()), out var path))
				throw NotFound (id);
			return XDocument.Load (path).Root!;
		}

		/// <summary>An attribute value as Android reads it: "@string/x" gives the string's text, "@+id/x" or "@id/x" the name x; anything else itself.</summary>
		public static string? ResolveText (string? value)
		{
			if (value == null)
				return null;
			if (value.StartsWith ("@+id/", StringComparison.Ordinal))
				return value.Substring (5);
			if (value.StartsWith ("@id/", StringComparison.Ordinal))
				return value.Substring (4);
			if (value.StartsWith ("@string/", StringComparison.Ordinal))
				return GetString (GetIdentifier ("string", value.Substring (8)));
			return value;
		}

		/// <summary>A string resource's text, with aapt's quoting, escapes and white space applied.</summary>
		public static string GetString (int id)
			=> Current.Strings.TryGetValue (Find (id, "string").Name, out var text) ? text : throw NotFound (id);

		/// <summary>A plurals resource's texts by quantity ("zero", "one", "two", "few", "many", "other").</summary>
		public static IReadOnlyDictionary<string, string> GetPlurals (int id)
			=> Current.Plurals.TryGetValue (Find (id, "plurals").Name, out var texts) ? texts : throw NotFound (id);

		/// <summary>A colour resource as an ARGB int.</summary>
		public static int GetColor (int id)
		{
			if (!Current.Colors.TryGetValue (Find (id, "color").Name, out var value))
				throw NotFound (id);
			if (value.StartsWith ('@'))
				return GetColor (ReferencedId (value));
			var hex = value.TrimStart ('#');
			// #RGB and #ARGB double each digit; six digits are opaque.
			if (hex.Length <= 4)
				hex = string.Concat (hex.Select (c => new string (c, 2)));
			var argb = uint.Parse (hex, NumberStyles.HexNumber);
			return (int) (hex.Length == 6 ? argb | 0xFF000000 : argb);
		}

		/// <summary>
		/// The resource the app's theme (the manifest's application theme and its parents among the
		/// app's styles) gives a theme attribute; 0 when the theme doesn't set it.
		/// </summary>
		public static int GetThemeAttribute (int attributeId)
		{
			var current = Current;
			var attribute = GetName (attributeId)?.Name;
			var style = current.Theme;
			while (attribute != null && style != null && current.Styles.TryGetValue (style, out var found)) {
				if (found.Items.TryGetValue (attribute, out var value))
					return value.StartsWith ('@') ? ReferencedId (value) : 0;
				style = found.Parent;
			}
			return 0;
		}

		static int ReferencedId (string reference)
		{
			var slash = reference.IndexOf ('/');
			return GetIdentifier (reference.Substring (1, slash - 1).TrimStart ('+'), reference.Substring (slash + 1));
		}

		static (string Type, string Name) Find (int id, string? type = null)
		{
			var name = GetName (id);
			if (name == null || (type != null && name.Value.Type != type))
				throw NotFound (id);
			return name.Value;
		}

		static Exception NotFound (int id) => new KeyNotFoundException ($"Resource ID #0x{id:x} not found.");

		/// <summary>
		/// A string's text as aapt compiles it: markup dropped, white space outside double quotes
		/// collapsed to one space and trimmed, unescaped double quotes removed, and backslash
		/// escapes (\n, \t, \uXXXX, \' and the like) replaced.
		/// </summary>
		static string CompileText (XElement element)
		{
			var raw = element.Value;
			var text = new StringBuilder ();
			bool quoted = false, space = false;
			for (int i = 0; i < raw.Length; i++) {
				var c = raw [i];
				if (c == '\\' && i + 1 < raw.Length) {
					c = raw [++i];
					if (c == 'u' && i + 4 < raw.Length) {
						c = (char) Convert.ToInt32 (raw.Substring (i + 1, 4), 16);
						i += 4;
					} else if (c == 'n') {
						c = '\n';
					} else if (c == 't') {
						c = '\t';
					}
				} else if (c == '"') {
					quoted = !quoted;
					continue;
				} else if (!quoted && char.IsWhiteSpace (c)) {
					space = text.Length > 0;
					continue;
				}
				if (space)
					text.Append (' ');
				space = false;
				text.Append (c);
			}
			return text.ToString ();
		}

		sealed class Table
		{
			public readonly Dictionary<(string Type, string Name), int> Ids = new Dictionary<(string Type, string Name), int> ();
			public readonly Dictionary<int, (string Type, string Name)> Names = new Dictionary<int, (string Type, string Name)> ();
			public readonly Dictionary<(string Type, string Name), string> Files = new Dictionary<(string Type, string Name), string> ();
			public readonly Dictionary<string, string> Strings = new Dictionary<string, string> ();
			public readonly Dictionary<string, IReadOnlyDictionary<string, string>> Plurals = new Dictionary<string, IReadOnlyDictionary<string, string>> ();
			public readonly Dictionary<string, string> Colors = new Dictionary<string, string> ();
			public readonly Dictionary<string, (string? Parent, Dictionary<string, string> Items)> Styles = new Dictionary<string, (string? Parent, Dictionary<string, string> Items)> ();
			public readonly string? Theme;

			public Table (string directory)
			{
				foreach (var line in File.ReadLines (Path.Combine (directory, "R.txt"))) {
					var parts = line.Split (' ');
					var id = Convert.ToInt32 (parts [3], 16);
					Ids [(parts [1], parts [2])] = id;
					Names [id] = (parts [1], parts [2]);
				}
				// Later layers overlay earlier ones, file by file and value by value.
				foreach (var layer in layers) {
					var root = Path.Combine (directory, "res", layer);
					if (!System.IO.Directory.Exists (root))
						continue;
					foreach (var folder in System.IO.Directory.GetDirectories (root).Where (f => !Path.GetFileName (f).Contains ('-'))) {
						var type = Path.GetFileName (folder);
						foreach (var file in System.IO.Directory.GetFiles (folder)) {
							if (type == "values")
								ReadValues (XDocument.Load (file).Root!);
							else
								Files [(type, Path.GetFileNameWithoutExtension (file).ToLowerInvariant ())] = file;
						}
					}
				}
				var manifest = Path.Combine (directory, "AndroidManifest.xml");
				if (File.Exists (manifest))
					Theme = StyleName (XDocument.Load (manifest).Root!.Element ("application")?.Attribute (android + "theme")?.Value);
			}

			void ReadValues (XElement resources)
			{
				foreach (var element in resources.Elements ()) {
					var name = (string) element.Attribute ("name")!;
					switch (element.Name.LocalName) {
					case "string":
						Strings [name] = CompileText (element);
						break;
					case "plurals":
						Plurals [name] = element.Elements ("item").ToDictionary (item => (string) item.Attribute ("quantity")!, CompileText);
						break;
					case "color":
						Colors [name] = element.Value.Trim ();
						break;
					case "style":
						var items = element.Elements ("item").ToDictionary (item => (string) item.Attribute ("name")!, item => item.Value.Trim ());
						Styles [name] = (StyleName ((string?) element.Attribute ("parent")), items);
						break;
					}
				}
			}

			/// <summary>The name of an app style a reference names; null for a framework style.</summary>
			static string? StyleName (string? reference)
				=> reference == null || reference.StartsWith ("@android:", StringComparison.Ordinal) ? null : reference.Replace ("@style/", "");
		}
	}
}
