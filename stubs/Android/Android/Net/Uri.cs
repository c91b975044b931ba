// Stand-in for Android.Net.Uri: parses and builds URI strings as Android does (scheme, authority, path, query).
using System.Text;
using Android.OS;
using Android.Runtime;

namespace Android.Net
{
	public class Uri : Java.Lang.Object, IParcelable
	{
		const string Unreserved = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_-!.~'()*";

		readonly string uriString;

		Uri (string uriString)
		{
			this.uriString = uriString;
			var rest = uriString;
			var hash = rest.IndexOf ('#');
			if (hash >= 0)
				rest = rest.Substring (0, hash);
			var colon = rest.IndexOf (':');
			if (colon > 0 && rest.IndexOfAny (new [] { '/', '?' }, 0, colon) < 0) {
				Scheme = rest.Substring (0, colon);
				rest = rest.Substring (colon + 1);
				if (!rest.StartsWith ('/'))
					return;
			}
			var question = rest.IndexOf ('?');
			if (question >= 0) {
				EncodedQuery = rest.Substring (question + 1);
				rest = rest.Substring (0, question);
			}
			if (rest.StartsWith ("//", StringComparison.Ordinal)) {
				var slash = rest.IndexOf ('/', 2);
				Authority = Decode (slash < 0 ? rest.Substring (2) : rest.Substring (2, slash - 2));
				rest = slash < 0 ? "" : rest.Substring (slash);
			}
			EncodedPath = rest;
		}

		public static Uri Empty { get; } = new Uri ("");

		public static Uri Parse (string uriString) => new Uri (uriString);

		/// <summary>An opaque URI such as package:net.example.app.</summary>
		public static Uri FromParts (string scheme, string ssp, string? fragment)
			=> new Uri (scheme + ":" + Encode (ssp) + (fragment == null ? "" : "#" + Encode (fragment)));

		public static Uri WithAppendedPath (Uri baseUri, string pathSegment)
		{
			var text = baseUri.uriString;
			var end = text.IndexOfAny (new [] { '?', '#' });
			var head = end < 0 ? text : text.Substring (0, end);
			var tail = end < 0 ? "" : text.Substring (end);
			return new Uri (head + (head.EndsWith ('/') ? "" : "/") + pathSegment + tail);
		}

		/// <summary>Percent-encodes every UTF-8 byte but the unreserved characters.</summary>
		public static string Encode (string s)
		{
			var builder = new StringBuilder ();
			foreach (var b in Encoding.UTF8.GetBytes (s)) {
				if (b < 128 && Unreserved.IndexOf ((char) b) >= 0)
					builder.Append ((char) b);
				else
					builder.Append ('%').Append (b.ToString ("X2"));
			}
			return builder.ToString ();
		}

		static string? Decode (string? s) => s == null ? null : System.Uri.UnescapeDataString (s);

		public string? Scheme { get; }

		public string? Authority { get; }

		public string? EncodedPath { get; }

		string? EncodedQuery { get; }

		public string? Path => Decode (EncodedPath);

		public string? LastPathSegment => Decode (EncodedPath?.Split ('/', StringSplitOptions.RemoveEmptyEntries).LastOrDefault ());

		/// <summary>The first value of the key in the query, decoded ('+' reads as a space).</summary>
		public string? GetQueryParameter (string key)
		{
			if (EncodedQuery == null)
				return null;
			var encodedKey = Encode (key);
			foreach (var pair in EncodedQuery.Split ('&')) {
				var equals = pair.IndexOf ('=');
				var name = equals < 0 ? pair : pair.Substring (0, equals);
				if (name == encodedKey)
					return Decode ((equals < 0 ? "" : pair.Substring (equals + 1)).Replace ('+', ' '));
			}
			return null;
		}

		public override string ToString () => uriString;

		public void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) => dest.Write (this);

		public override bool Equals (object? obj) => obj is Uri other && other.uriString == uriString;

		public override int GetHashCode () => uriString.GetHashCode ();

		public sealed class Builder : Java.Lang.Object
		{
			readonly StringBuilder query = new StringBuilder ();

			public Builder AppendQueryParameter (string key, string? value)
			{
				query.Append (query.Length == 0 ? '?' : '&').Append (Encode (key)).Append ('=').Append (Encode (value ?? ""));
				return this;
			}

			public Uri Build () => new Uri (query.ToString ());
		}
	}
}
