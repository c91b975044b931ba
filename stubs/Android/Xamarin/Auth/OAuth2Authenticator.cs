// Stand-in for Xamarin.Auth.OAuth2Authenticator: the OAuth 2 authorization-code flow; the redirect the browser loads carries the code, which is exchanged at the token endpoint for the account's tokens.
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Web;

namespace Xamarin.Auth
{
	public class OAuth2Authenticator
	{
		static readonly HttpClient httpClient = new HttpClient ();

		readonly string clientId;
		readonly string? clientSecret;
		readonly string scope;
		readonly Uri authorizeUrl;
		readonly Uri redirectUrl;
		readonly Uri accessTokenUrl;

		public OAuth2Authenticator (string clientId, string? clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl)
		{
			this.clientId = clientId;
			this.clientSecret = clientSecret;
			this.scope = scope;
			this.authorizeUrl = authorizeUrl;
			this.redirectUrl = redirectUrl;
			this.accessTokenUrl = accessTokenUrl;
		}

		public event EventHandler<AuthenticatorCompletedEventArgs>? Completed;

		public event EventHandler<AuthenticatorErrorEventArgs>? Error;

		/// <summary>The page the browser opens first: the authorization endpoint, asked for a code.</summary>
		internal Uri InitialUrl => new Uri (authorizeUrl, "?" + string.Join ("&",
			new [] { ("client_id", clientId), ("redirect_uri", redirectUrl.OriginalString), ("response_type", "code"), ("scope", scope) }
				.Select (pair => pair.Item1 + "=" + Uri.EscapeDataString (pair.Item2))));

		/// <summary>
		/// A page the browser loaded. The redirect carries the code (or the error) as query parameters;
		/// the code is exchanged for the tokens, and every field of the token answer becomes an account property.
		/// </summary>
		public virtual void OnPageLoaded (Uri url)
		{
			if (url.GetLeftPart (UriPartial.Path) != redirectUrl.GetLeftPart (UriPartial.Path))
				return;
			var query = HttpUtility.ParseQueryString (url.Query);
			if (query ["error"] is string error) {
				Error?.Invoke (this, new AuthenticatorErrorEventArgs (error));
				return;
			}
			var form = new Dictionary<string, string> {
				["grant_type"] = "authorization_code",
				["code"] = query ["code"] ?? "",
				["redirect_uri"] = redirectUrl.OriginalString,
				["client_id"] = clientId,
			};
			if (clientSecret != null)
				form ["client_secret"] = clientSecret;
			string answer;
			try {
				using var response = httpClient.PostAsync (accessTokenUrl, new FormUrlEncodedContent (form)).Result;
				answer = response.Content.ReadAsStringAsync ().Result;
				response.EnsureSuccessStatusCode ();
			} catch (Exception exception) {
				Error?.Invoke (this, new AuthenticatorErrorEventArgs (exception.GetBaseException ().Message));
				return;
			}
			var properties = JsonNode.Parse (answer)!.AsObject ().ToDictionary (field => field.Key, field => field.Value?.ToString () ?? "");
			Completed?.Invoke (this, new AuthenticatorCompletedEventArgs (new Account ("", properties)));
		}
	}
}
