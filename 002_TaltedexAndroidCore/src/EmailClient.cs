using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json.Nodes;

using Android.Content;

using Taltedex.Android.Core.Messaging;
using Taltedex.Android.Core.Storage;

using Xamarin.Auth;

namespace Taltedex.Android.Core
{
  /// <summary>
  /// Sends e-mail through the stored proxy account of one provider, refreshing its OAuth access
  /// token when needed. Blocking calls wait on the HTTP tasks, so network faults arrive as
  /// AggregateException.
  /// </summary>
  internal abstract class EmailClient
  {
    private static readonly HttpClient HttpClient = new();

    private readonly Context context;
    private readonly Repository repository;
    private readonly Account account;
    private readonly string clientId;
    private readonly Uri refreshTokenUri;

    protected EmailClient(
      Context context,
      Repository repository,
      Account account,
      string clientId,
      Uri refreshTokenUri)
    {
      this.context = context;
      this.repository = repository;
      this.account = account;
      this.clientId = clientId;
      this.refreshTokenUri = refreshTokenUri;
    }

    /// <summary>
    /// Null when no proxy account is stored.
    /// </summary>
    internal static EmailClient? CreateInstance(Context context, Repository repository)
    {
      ProxyEmailAccount? proxyEmailAccount = repository.GetProxyEmailAccount();
      if (proxyEmailAccount == null)
      {
        return null;
      }

      return proxyEmailAccount.Provider switch
      {
        ProxyEmailAccount.ServiceProvider.Google => new GoogleEmailClient(context, repository, proxyEmailAccount.Account!),
        ProxyEmailAccount.ServiceProvider.Outlook => new OutlookEmailClient(context, repository, proxyEmailAccount.Account!),
        _ => throw new InvalidEnumArgumentException("Invalid service provider"),
      };
    }

    /// <summary>
    /// An address of the mail service. The setting TALTEDEX_MAIL_SERVICE_URL, when present,
    /// replaces its scheme and host, e.g. with a local stand-in.
    /// </summary>
    internal static Uri ServiceUri(string uri)
    {
      string? serviceUrl = Environment.GetEnvironmentVariable("TALTEDEX_MAIL_SERVICE_URL");
      return serviceUrl == null ? new Uri(uri) : new Uri(new Uri(serviceUrl), new Uri(uri).PathAndQuery);
    }

    internal abstract void Send(string email, string subject, string body, Message.Attachment[] attachments);

    protected abstract HttpRequestMessage CreateSendEmailRequest(string email, string subject, string body, Message.Attachment[] attachments);

    protected byte[] ReadAttachment(Message.Attachment attachment)
    {
      return AttachmentsContentProvider.ReadAttachmentFile(context, attachment.Location!)!;
    }

    /// <summary>
    /// Sends with the stored access token; the caller reads the status code.
    /// </summary>
    protected HttpResponseMessage SendEmail(string email, string subject, string body, Message.Attachment[] attachments)
    {
      using HttpRequestMessage request = CreateSendEmailRequest(email, subject, body, attachments);
      request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", account.Properties["access_token"]);
      return HttpClient.SendAsync(request).Result;
    }

    protected void AssertAccessToken()
    {
      if (account.IsAccessTokenExpired())
      {
        RefreshAccessToken();
      }
    }

    /// <summary>
    /// A refused refresh token (400 or 401) means the account is no longer authorized and throws
    /// UnauthorizedAccessException; other failures throw HttpRequestException.
    /// </summary>
    protected void RefreshAccessToken()
    {
      using FormUrlEncodedContent content = new(new Dictionary<string, string>
      {
        ["client_id"] = clientId,
        ["grant_type"] = "refresh_token",
        ["refresh_token"] = account.Properties["refresh_token"],
      });
      using HttpResponseMessage response = HttpClient.PostAsync(refreshTokenUri, content).Result;
      if (response.StatusCode is System.Net.HttpStatusCode.BadRequest or System.Net.HttpStatusCode.Unauthorized)
      {
        throw new UnauthorizedAccessException($"Refresh token refused: {response.StatusCode}");
      }
      response.EnsureSuccessStatusCode();

      JsonObject tokens = JsonNode.Parse(response.Content.ReadAsStringAsync().Result)!.AsObject();
      account.Properties["access_token"] = tokens["access_token"]!.ToString();
      account.Properties["expires_in"] = tokens["expires_in"]!.ToString();
      // Only some providers issue a new refresh token; the old one stays valid otherwise.
      if (tokens["refresh_token"] is JsonNode refreshToken)
      {
        account.Properties["refresh_token"] = refreshToken.ToString();
      }
      account.UpdateAccessTokenExpiresAtProp();

      ProxyEmailAccount proxyEmailAccount = repository.GetProxyEmailAccount();
      proxyEmailAccount.Account = account;
      repository.SetProxyEmailAccount(proxyEmailAccount);
    }
  }
}
