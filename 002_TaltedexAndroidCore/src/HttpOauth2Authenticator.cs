using System.Linq;

using Xamarin.Auth;

namespace Taltedex.Android.Core
{
  /// <summary>
  /// OAuth2 code flow in the browser; the provider redirects back to
  /// OauthSetProxyEmailAccountActivity, which hands the redirect to OnPageLoaded.
  /// </summary>
  internal class HttpOauth2Authenticator : OAuth2Authenticator
  {
    private readonly string scope;

    internal HttpOauth2Authenticator(
      string clientId,
      string? clientSecret,
      string scope,
      Uri authorizeUrl,
      Uri redirectUrl,
      Uri accessTokenUrl)
      : base(clientId, clientSecret, scope, authorizeUrl, redirectUrl, accessTokenUrl)
    {
      this.scope = scope;
    }

    /// <summary>
    /// The user may grant fewer scopes than asked for; the account is authorized only when the
    /// granted "scope" holds each requested one.
    /// </summary>
    internal virtual bool IsAccountAuthorized(Account account)
    {
      if (!account.Properties.TryGetValue("scope", out string? grantedScope))
      {
        return false;
      }

      string[] grantedScopes = grantedScope.Split(' ');
      return scope.Split(' ').All(grantedScopes.Contains);
    }
  }
}
