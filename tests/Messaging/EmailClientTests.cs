using Android.Host;
using Taltedex.Android.Core;
using Taltedex.Android.Core.Messaging;
using Taltedex.Android.Core.Storage;
using Taltedex.DeviceProgram.Servers;
using Xamarin.Auth;
using static Taltedex.Tests.Storage.FreshDevice;

namespace Taltedex.Tests.Messaging;

public class EmailClientTests
{
    [Fact]
    public void AnAccessTokenTheServerRefusesIsRefreshedOnceAndARevokedAccountThrowsUnauthorized()
    {
        Start();
        using var server = new MailServer();
        server.Start();
        Environment.SetEnvironmentVariable("TALTEDEX_MAIL_SERVICE_URL", server.Url);
        var repository = Repository.GetInstance();
        // Signs in as the OAuth redirect activity does: the sign-in page's code, then the account stored.
        var authenticator = OutlookEmailClient.CreateAuthenticator();
        Account account = null;
        authenticator.Completed += (_, e) => account = e.Account;
        authenticator.OnPageLoaded(new Uri($"{OutlookEmailClient.AuthRedirectScheme}:{OutlookEmailClient.OauthRedirectUriPath}?code={MailServer.AuthorizationCode}"));
        // Done before the account is stored, as the redirect activity stores it after sign-in.
        account.UpdateAccessTokenExpiresAtProp();
        repository.SetProxyEmailAccount(new ProxyEmailAccount { Provider = ProxyEmailAccount.ServiceProvider.Outlook, Account = account });

        // The server now refuses the stored access token once, so Send has to refresh it before
        // the mail goes out.
        server.ExpireAccessToken();
        EmailClient.CreateInstance(Device.Application, repository).Send("me@example.org", "Forwarded", "Your code 1234", []);

        Assert.Equal("to me@example.org, subject Forwarded, body Your code 1234, attachments []", server.Mails.Single().ToString());
        // The refreshed token is written back to the repository, so it differs from the one
        // sign-in gave.
        Assert.NotEqual(account.Properties["access_token"], repository.GetProxyEmailAccount().Account.Properties["access_token"]);

        // With the account revoked the refresh fails too, so Send throws and no second mail
        // arrives.
        server.RevokeAccount();
        Assert.Throws<UnauthorizedAccessException>(() => EmailClient.CreateInstance(Device.Application, repository).Send("me@example.org", "Again", "Text", []));
        Assert.Single(server.Mails);
    }
}
