// Stand-in for the mail services (Microsoft's and Google's sign-in, token endpoint, Graph sendMail and Gmail send): signs in at once, issues tokens, refuses expired or revoked ones with 401, and keeps the mails it is given.
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Web;

namespace Taltedex.Device.Servers
{
	public class MailServer : LocalHttpServer
	{
		/// <summary>The one code the sign-in page issues; the token endpoint takes it for a new account's tokens.</summary>
		public const string AuthorizationCode = "local-authorization-code";

		const int ExpiresInSeconds = 3600;

		readonly HashSet<string> accessTokens = new HashSet<string> ();
		readonly HashSet<string> refreshTokens = new HashSet<string> ();
		readonly List<ReceivedMail> mails = new List<ReceivedMail> ();
		string grantedScope = "";
		int issued;

		/// <summary>A mail the server accepted.</summary>
		public record ReceivedMail (string To, string Subject, string Body, IReadOnlyList<string> AttachmentNames)
		{
			public override string ToString () => $"to {To}, subject {Subject}, body {Body}, attachments [{string.Join (", ", AttachmentNames)}]";
		}

		/// <summary>The mails accepted so far, the oldest first.</summary>
		public IReadOnlyList<ReceivedMail> Mails {
			get {
				lock (Gate)
					return mails.ToArray ();
			}
		}

		/// <summary>The access tokens issued so far are refused from now on; their refresh token still gets a new one.</summary>
		public void ExpireAccessToken ()
		{
			lock (Gate)
				accessTokens.Clear ();
		}

		/// <summary>The account's access is withdrawn: its access and refresh tokens are refused until it signs in again.</summary>
		public void RevokeAccount ()
		{
			lock (Gate) {
				accessTokens.Clear ();
				refreshTokens.Clear ();
			}
		}

		protected override void Answer (HttpListenerRequest request, HttpListenerResponse response)
		{
			switch (request.Url!.AbsolutePath) {
			case "/common/oauth2/v2.0/authorize":
			case "/o/oauth2/v2/auth":
				// The user signs in and consents at once: back to the app with the code.
				grantedScope = request.QueryString ["scope"] ?? "";
				response.Redirect (request.QueryString ["redirect_uri"] + "?code=" + AuthorizationCode);
				break;
			case "/common/oauth2/v2.0/token":
			case "/token":
				AnswerToken (HttpUtility.ParseQueryString (ReadBody (request)), response);
				break;
			case "/v1.0/me/sendMail":
				if (Authorized (request, response))
					AcceptGraphMessage (JsonNode.Parse (ReadBody (request))! ["message"]!, response);
				break;
			case "/gmail/v1/users/me/messages/send":
				if (Authorized (request, response))
					AcceptGmailMessage (JsonNode.Parse (ReadBody (request))! ["raw"]!.GetValue<string> (), response);
				break;
			default:
				Write (response, 404, "Not found");
				break;
			}
		}

		void AnswerToken (System.Collections.Specialized.NameValueCollection form, HttpListenerResponse response)
		{
			var refreshToken = form ["refresh_token"];
			if (form ["grant_type"] == "authorization_code" && form ["code"] == AuthorizationCode) {
				refreshToken = "refresh-" + ++issued;
				refreshTokens.Add (refreshToken);
			} else if (form ["grant_type"] != "refresh_token" || refreshToken == null || !refreshTokens.Contains (refreshToken)) {
				Write (response, 400, "{\"error\":\"invalid_grant\"}", "application/json");
				return;
			}
			var accessToken = "access-" + ++issued;
			accessTokens.Add (accessToken);
			var answer = new JsonObject {
				["access_token"] = accessToken,
				["token_type"] = "Bearer",
				["expires_in"] = ExpiresInSeconds,
				["refresh_token"] = refreshToken,
				["scope"] = grantedScope,
			};
			Write (response, 200, answer.ToJsonString (), "application/json");
		}

		bool Authorized (HttpListenerRequest request, HttpListenerResponse response)
		{
			var authorization = request.Headers ["Authorization"] ?? "";
			if (authorization.StartsWith ("Bearer ") && accessTokens.Contains (authorization.Substring (7)))
				return true;
			Write (response, 401, "{\"error\":{\"code\":\"InvalidAuthenticationToken\"}}", "application/json");
			return false;
		}

		/// <summary>Graph sendMail: a message with toRecipients, subject, body and fileAttachments; 202 Accepted.</summary>
		void AcceptGraphMessage (JsonNode message, HttpListenerResponse response)
		{
			var to = message ["toRecipients"]!.AsArray ().Select (recipient => recipient! ["emailAddress"]! ["address"]!.GetValue<string> ());
			var attachments = message ["attachments"]?.AsArray ().Select (attachment => attachment! ["name"]!.GetValue<string> ()).ToArray ();
			mails.Add (new ReceivedMail (string.Join (", ", to), message ["subject"]!.GetValue<string> (),
				message ["body"]! ["content"]!.GetValue<string> (), attachments ?? Array.Empty<string> ()));
			response.StatusCode = 202;
		}

		/// <summary>Gmail send: an RFC 822 message, base64url-encoded; its text part is the body and every named part an attachment; 200 OK.</summary>
		void AcceptGmailMessage (string raw, HttpListenerResponse response)
		{
			var (headers, content) = SplitEntity (Encoding.UTF8.GetString (System.Buffers.Text.Base64Url.DecodeFromChars (raw)));
			var parts = new List<(Dictionary<string, string> Headers, string Content)> ();
			var boundary = Regex.Match (headers.GetValueOrDefault ("content-type", ""), "boundary=\"?([^\";]+)\"?").Groups [1].Value;
			if (boundary == "")
				parts.Add ((headers, content));
			else
				foreach (var part in content.Split ("--" + boundary).Skip (1).SkipLast (1))
					parts.Add (SplitEntity (part.TrimStart ('\r', '\n')));
			var body = "";
			var attachments = new List<string> ();
			foreach (var part in parts) {
				var name = Regex.Match (part.Headers.GetValueOrDefault ("content-disposition", ""), "filename=\"?([^\";]+)\"?").Groups [1].Value;
				if (name != "")
					attachments.Add (DecodeWords (name));
				else if (part.Headers.GetValueOrDefault ("content-type", "text/plain").StartsWith ("text/plain"))
					body = part.Headers.GetValueOrDefault ("content-transfer-encoding") == "base64"
						? Encoding.UTF8.GetString (Convert.FromBase64String (part.Content)) : part.Content.TrimEnd ('\r', '\n');
			}
			mails.Add (new ReceivedMail (headers.GetValueOrDefault ("to", ""), DecodeWords (headers.GetValueOrDefault ("subject", "")), body, attachments));
			Write (response, 200, new JsonObject { ["id"] = "message-" + mails.Count }.ToJsonString (), "application/json");
		}

		/// <summary>An entity's headers (names in lower case) and the content after the blank line.</summary>
		static (Dictionary<string, string> Headers, string Content) SplitEntity (string entity)
		{
			var end = entity.IndexOf ("\r\n\r\n");
			var headers = new Dictionary<string, string> ();
			foreach (var line in entity.Substring (0, end).Split ("\r\n")) {
				var colon = line.IndexOf (':');
				headers [line.Substring (0, colon).Trim ().ToLowerInvariant ()] = line.Substring (colon + 1).Trim ();
			}
			return (headers, entity.Substring (end + 4));
		}

		/// <summary>RFC 2047 base64 encoded-words back to text.</summary>
		static string DecodeWords (string text)
			=> Regex.Replace (text, @"=\?[^?]+\?[Bb]\?([^?]*)\?=", word => Encoding.UTF8.GetString (Convert.FromBase64String (word.Groups [1].Value)));

		static string ReadBody (HttpListenerRequest request)
		{
			using var reader = new StreamReader (request.InputStream, Encoding.UTF8);
			return reader.ReadToEnd ();
		}
	}
}
