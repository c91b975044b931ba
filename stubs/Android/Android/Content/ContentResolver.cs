// Stand-in for Android.Content.ContentResolver: opens file: URIs on the device's disk and hands content: URIs to the provider registered for their authority.
using Android.Database;

namespace Android.Content
{
	public sealed class ContentResolver : Java.Lang.Object
	{
		static readonly Dictionary<string, ContentProvider> providers = new Dictionary<string, ContentProvider> ();

		internal static ContentResolver Instance { get; } = new ContentResolver ();

		ContentResolver () { }

		/// <summary>
		/// Installs a provider under an authority, replacing any before it, and creates it, as Android does
		/// for the app's providers (read from their [ContentProvider] attributes) and for the system's.
		/// </summary>
		public static void RegisterProvider (string authority, ContentProvider provider)
		{
			lock (providers)
				providers [authority] = provider;
			provider.OnCreate ();
		}

		static ContentProvider? FindProvider (global::Android.Net.Uri uri)
		{
			lock (providers)
				return uri.Scheme == "content" && uri.Authority != null && providers.TryGetValue (uri.Authority, out var provider) ? provider : null;
		}

		System.IO.Stream Open (global::Android.Net.Uri uri, string mode)
		{
			if (uri.Scheme == "file")
				return mode == "r" ? new System.IO.FileStream (uri.Path!, System.IO.FileMode.Open, System.IO.FileAccess.Read)
					: new System.IO.FileStream (uri.Path!, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			var descriptor = FindProvider (uri)?.OpenFile (uri, mode);
			if (descriptor == null)
				throw new Java.IO.FileNotFoundException ("No content provider: " + uri);
			return descriptor.Stream;
		}

		public System.IO.Stream? OpenInputStream (global::Android.Net.Uri uri) => Open (uri, "r");

		public System.IO.Stream? OpenOutputStream (global::Android.Net.Uri uri) => Open (uri, "w");

		/// <summary>The provider's rows, or null when no provider has the authority.</summary>
		public ICursor? Query (global::Android.Net.Uri uri, string[]? projection, string? selection, string[]? selectionArgs, string? sortOrder)
			=> FindProvider (uri)?.Query (uri, projection, selection, selectionArgs, sortOrder);
	}
}
