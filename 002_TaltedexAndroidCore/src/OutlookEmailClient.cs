/*
 * Sends email through the Microsoft Graph sendMail endpoint for a Xamarin.Auth account. The nested
 * authenticator, returned by CreateAuthenticator, sets up OAuth 2.0 sign-in against the Microsoft
 * identity platform. The client builds its request in CreateSendEmailRequest and sends it from
 * Send, resending once after a token refresh when the first attempt is rejected.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;

using Android.Content;

using Taltedex.Android.Core.Storage;

using Xamarin.Auth;

namespace Taltedex.Android.Core
{
  internal class OutlookEmailClient : EmailClient
  {
    private class OutlookOauth2Authenticator : HttpOauth2Authenticator
    {
      /// <summary>
      /// Mail.Send allows posting to sendMail, and offline_access asks for a refresh token
      /// alongside the access token.
      /// </summary>
      private static readonly string[] AuthorizeScopes =
      [
        "Mail.Send",
        "offline_access"
      ];
      /// <summary>
      /// OAuth expects scopes as one space-separated string, here "Mail.Send offline_access".
      /// </summary>
      private static readonly string JoinedAuthorizeScope = string.Join(' ', AuthorizeScopes);

      private const string AuthorizeUri = "https://login.microsoftonline.com/common/oauth2/v2.0/authorize";
      private const string AccessTokenUri = "https://login.microsoftonline.com/common/oauth2/v2.0/token";
      private static readonly string AuthRedirectUri = AuthRedirectScheme + ":" + OauthRedirectUriPath;

      internal OutlookOauth2Authenticator() : base(
        ClientId,
        null,
        JoinedAuthorizeScope,
        ServiceUri(AuthorizeUri),
        new Uri(AuthRedirectUri),
        ServiceUri(AccessTokenUri)
      )
      {
      }

      /// <summary>
      /// Any account counts as authorized; no further check is made.
      /// </summary>
      internal override bool IsAccountAuthorized(Account account)
      {
        return true;
      }
    }

    internal const string OauthRedirectUriPath = "//auth";

    private const string ClientId = "00000000-0000-0000-0000-000000000000";

    internal const string AuthRedirectScheme = "msal00000000-0000-0000-0000-000000000000";

    private const string RefreshTokenUri = "https://login.microsoftonline.com/common/oauth2/v2.0/token";

    private const string SendMailUri = "https://graph.microsoft.com/v1.0/me/sendMail";

    internal OutlookEmailClient(
      Context context,
      Repository repository,
      Account account)
      : base(
        context,
        repository,
        account,
        ClientId,
        ServiceUri(RefreshTokenUri)
      )
    {
    }

    /// <summary>
    /// A 401 triggers one token refresh and one resend. A second 401, or any status other than 202
    /// Accepted, throws HttpRequestException naming that status. Example: 401 then 202 returns
    /// normally, while 401 then 401 throws.
    /// </summary>
    internal override void Send(string email, string subject, string body, Message.Attachment[] attachments)
    {
      AssertAccessToken();
      var response = SendEmail(email, subject, body, attachments);

      // Makes the assumption that the access token is expired because
      // Outlook API responded with a 401 Unauthorized
      // Per https://learn.microsoft.com/en-us/graph/errors#authentication-and-authorization-errors
      if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
      {
        RefreshAccessToken();
        response = SendEmail(email, subject, body, attachments);
      }

      switch (response.StatusCode)
      {
        case System.Net.HttpStatusCode.Accepted:
          return;
        default:
          throw new System.Net.Http.HttpRequestException($"Unexpected status code received: {response.StatusCode}");
      }
    }

    /// <summary>
    /// Graph sendMail with the body as text and each attachment as a fileAttachment.
    /// </summary>
    protected override HttpRequestMessage CreateSendEmailRequest(string email, string subject, string body, Message.Attachment[] attachments)
    {
      // Each attachment is read in full and Base64-encoded inline, and an empty array still sends
      // an empty attachments list. The message goes to the single given address and is wrapped in
      // a top-level "message" object.
      JsonArray attachmentsJson = new();
      foreach (Message.Attachment attachment in attachments)
      {
        attachmentsJson.Add(new JsonObject
        {
          ["@odata.type"] = "#microsoft.graph.fileAttachment",
          ["name"] = attachment.FileName,
          ["contentType"] = attachment.ContentType,
          ["contentBytes"] = Convert.ToBase64String(ReadAttachment(attachment)),
        });
      }
      JsonObject message = new()
      {
        ["subject"] = subject,
        ["body"] = new JsonObject { ["contentType"] = "Text", ["content"] = body },
        ["toRecipients"] = new JsonArray(new JsonObject { ["emailAddress"] = new JsonObject { ["address"] = email } }),
        ["attachments"] = attachmentsJson,
      };
      return new HttpRequestMessage(HttpMethod.Post, ServiceUri(SendMailUri))
      {
        Content = new StringContent(new JsonObject { ["message"] = message }.ToJsonString(), Encoding.UTF8, "application/json"),
      };
    }

    internal static HttpOauth2Authenticator CreateAuthenticator()
    {
      return new OutlookOauth2Authenticator();
    }
  }
}
