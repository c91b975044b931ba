// Stand-in for Android.Content.IntentFilter and Android.App.IntentFilterAttribute: the actions, categories and data a receiver or activity answers to, and the match of an intent against them.
namespace Android.Content
{
	public class IntentFilter : Java.Lang.Object
	{
		readonly List<string> actions = new List<string> ();
		readonly List<string> categories = new List<string> ();
		readonly List<string> dataTypes = new List<string> ();
		readonly List<string> dataSchemes = new List<string> ();

		/// <summary>The filter an [IntentFilter] attribute declares.</summary>
		internal IntentFilter (global::Android.App.IntentFilterAttribute attribute)
		{
			actions.AddRange (attribute.Actions);
			categories.AddRange (attribute.Categories ?? Array.Empty<string> ());
			if (attribute.DataMimeType != null)
				dataTypes.Add (attribute.DataMimeType);
			dataSchemes.AddRange (attribute.DataSchemes ?? Array.Empty<string> ());
		}

		/// <summary>
		/// Whether the intent passes the filter, as IntentFilter.match decides: its action is one of
		/// the filter's, each of its categories is one of the filter's, and its type and data fit the
		/// filter's types and schemes.
		/// </summary>
		internal bool Matches (Intent intent)
		{
			if (actions.Count == 0 || intent.Action != null && !actions.Contains (intent.Action))
				return false;
			if (intent.Categories != null && !intent.Categories.All (categories.Contains))
				return false;
			var type = intent.Type;
			var scheme = intent.Data?.Scheme;
			if (dataTypes.Count == 0 && dataSchemes.Count == 0)
				return type == null && intent.Data == null;
			if (dataSchemes.Count != 0) {
				// The filter names no host, so the scheme alone decides: Android reads paths only under a host.
				if (scheme == null || !dataSchemes.Contains (scheme))
					return false;
			} else if (scheme != null && scheme != "content" && scheme != "file") {
				return false;
			}
			if (dataTypes.Count == 0)
				return type == null;
			return type != null && dataTypes.Any (t => TypeMatches (t, type));
		}

		internal bool HasCategory (string category) => categories.Contains (category);

		static bool TypeMatches (string filterType, string type)
		{
			if (filterType == "*/*" || filterType == type)
				return true;
			var slash = filterType.IndexOf ('/');
			return filterType.EndsWith ("/*") && type.StartsWith (filterType.Substring (0, slash + 1));
		}
	}
}

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string [] actions) { Actions = actions; }

		public string [] Actions { get; }
		public string []? Categories { get; set; }
		public string? DataMimeType { get; set; }
		public string []? DataSchemes { get; set; }
		public string []? DataPaths { get; set; }
	}
}
