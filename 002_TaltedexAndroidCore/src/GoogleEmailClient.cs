using System.Buffers.Text;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;

using Android.Content;

using Taltedex.Android.Core.Storage;

using Xamarin.Auth;

namespace Taltedex.Android.Core
{
  internal class GoogleEmailClient : EmailClient
  {
    private const string AuthorizeScope = "https://www.googleapis.com/auth/gmail.send";

    private const string AuthorizeUri = "https://accounts.google.com/o/oauth2/v2/auth";
    private const string AccessTokenUri = "https://oauth2.googleapis.com/token";
    private const string SendMessageUri = "https://gmail.googleapis.com/gmail/v1/users/me/messages/send";

    internal const string OauthRedirectUriPath = "/oauth2redirect";

    private const string ClientId = "000000000000-00000000000000000000000000000000.apps.googleusercontent.com";

    /// <summary>
    /// Google's redirect for an installed app has the client ID reversed as its scheme.
    /// </summary>
    internal const string AuthRedirectScheme = "com.googleusercontent.apps.000000000000-00000000000000000000000000000000";

    private const string AuthRedirectUri = AuthRedirectScheme + ":" + OauthRedirectUriPath;

    private const string MimeBoundary = "taltedex-forwarded-message";

    internal GoogleEmailClient(
      Context context,
      Repository repository,
      Account account)
      : base(
        context,
        repository,
        account,
        ClientId,
        ServiceUri(AccessTokenUri)
      )
    {
    }

    /// <summary>
    /// Like Outlook: a 401 triggers one token refresh and one resend, and any other code besides
    /// 200 OK throws.
    /// </summary>
    internal override void Send(string email, string subject, string body, Message.Attachment[] attachments)
    {
      AssertAccessToken();
      var response = SendEmail(email, subject, body, attachments);

      if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
      {
        RefreshAccessToken();
        response = SendEmail(email, subject, body, attachments);
      }

      if (response.StatusCode != System.Net.HttpStatusCode.OK)
      {
        throw new HttpRequestException($"Unexpected status code received: {response.StatusCode}");
      }
    }

    /// <summary>
    /// Gmail send takes the whole RFC 822 message, base64url-encoded: a multipart/mixed with the
    /// text body first and then each attachment.
    /// </summary>
    protected override HttpRequestMessage CreateSendEmailRequest(string email, string subject, string body, Message.Attachment[] attachments)
    {
      StringBuilder mime = new();
      mime.Append($"To: {email}\r\n");
      mime.Append($"Subject: {EncodedWord(subject)}\r\n");
      mime.Append("MIME-Version: 1.0\r\n");
      mime.Append($"Content-Type: multipart/mixed; boundary=\"{MimeBoundary}\"\r\n");
      mime.Append($"\r\n--{MimeBoundary}\r\n");
      mime.Append($"Content-Type: {Messaging.Miscellaneous.TextContentType}; charset=utf-8\r\n");
      mime.Append("Content-Transfer-Encoding: base64\r\n\r\n");
      mime.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(body), Base64FormattingOptions.InsertLineBreaks));
      foreach (Message.Attachment attachment in attachments)
      {
        mime.Append($"\r\n--{MimeBoundary}\r\n");
        mime.Append($"Content-Type: {attachment.ContentType}\r\n");
        mime.Append($"Content-Disposition: attachment; filename=\"{EncodedWord(attachment.FileName!)}\"\r\n");
        mime.Append("Content-Transfer-Encoding: base64\r\n\r\n");
        mime.Append(Convert.ToBase64String(ReadAttachment(attachment), Base64FormattingOptions.InsertLineBreaks));
      }
      mime.Append($"\r\n--{MimeBoundary}--\r\n");

      string raw = Base64Url.EncodeToString(Encoding.UTF8.GetBytes(mime.ToString()));
      return new HttpRequestMessage(HttpMethod.Post, ServiceUri(SendMessageUri))
      {
        Content = new StringContent(new JsonObject { ["raw"] = raw }.ToJsonString(), Encoding.UTF8, "application/json"),
      };
    }

    /// <summary>
    /// RFC 2047 encoded-word, so any text fits an ASCII header.
    /// </summary>
    private static string EncodedWord(string text)
    {
      return $"=?utf-8?B?{Convert.ToBase64String(Encoding.UTF8.GetBytes(text))}?=";
    }

    internal static HttpOauth2Authenticator CreateAuthenticator()
    {
      return new HttpOauth2Authenticator(
        ClientId,
        null,
        AuthorizeScope,
        ServiceUri(AuthorizeUri),
        new Uri(AuthRedirectUri),
        ServiceUri(AccessTokenUri)
      );
    }
  }
}
