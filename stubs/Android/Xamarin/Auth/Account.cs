// Stand-in for Xamarin.Auth.Account: a signed-in user's name and properties (tokens...), kept as one URL-encoded string.
namespace Xamarin.Auth
{
	public class Account
	{
		const string UsernameKey = "__username__";

		public Account () : this ("", null) { }

		public Account (string username, IDictionary<string, string>? properties)
		{
			Username = username;
			Properties = properties == null ? new Dictionary<string, string> () : new Dictionary<string, string> (properties);
		}

		public virtual string Username { get; set; }

		public virtual Dictionary<string, string> Properties { get; }

		/// <summary>username and properties as key=value pairs joined by '&amp;', each part URL-encoded.</summary>
		public string Serialize ()
			=> string.Join ("&", new [] { new KeyValuePair<string, string> (UsernameKey, Username) }.Concat (Properties)
				.Select (pair => Uri.EscapeDataString (pair.Key) + "=" + Uri.EscapeDataString (pair.Value)));

		public static Account Deserialize (string serializedString)
		{
			var account = new Account ();
			foreach (var pair in serializedString.Split ('&', StringSplitOptions.RemoveEmptyEntries)) {
				var equals = pair.IndexOf ('=');
				var key = Uri.UnescapeDataString (pair.Substring (0, equals));
				var value = Uri.UnescapeDataString (pair.Substring (equals + 1));
				if (key == UsernameKey)
					account.Username = value;
				else
					account.Properties [key] = value;
			}
			return account;
		}
	}
}
