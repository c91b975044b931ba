namespace Taltedex.Tests.Jobs;

/// <summary>Forwarding by e-mail and the sending account, through the device's local mail service.</summary>
public class EmailTests
{
    /// <summary>
    /// The text of the no-account notification, which three of these tests expect after a failed
    /// send.
    /// </summary>
    const string NoAccountNotification = "notification 1: [error] No e-mail account: A message couldn't be forwarded by e-mail. Tap to sign in.";

    /// <summary>
    /// Saves a configuration that forwards every SMS on SIM Work, as received, to me@example.org.
    /// Its e-mail recipient opens Settings on the choice of service, where the user does
    /// accountChoice; then the battery exemption is allowed and the quota dialog's video, which
    /// never loads, leaves the app's gift of forwards.
    /// </summary>
    static PhoneSession PhoneWithEmailConfiguration(params string[] accountChoice)
    {
        var phone = new PhoneSession("sim 1 Work +15550001");
        phone.Run([
            .. ConfigurationJobsTests.NewConfigurationForSmsOnWork("Home"),
            "tap EditConfigurationScopeFragmentEveryone",
            "tap To contacts",
            "tap EditContactsFragmentAdd",
            "type EditContactDialogResource me@example.org",
            "button positive",
            "tap Message",
            "tap EditConfigurationStaticContentFragmentDynamic",
            "tap Save",
            "tap EditConfigurationSaveFragmentDone",
            "button positive"
        ]);
        // Runs on the Settings choice of service. Taking "back" twice leaves it with no account
        // signed in.
        phone.Run(accountChoice);
        // Allows the battery exemption, then takes the quota dialog's video, then accepts the gift
        // that follows when no video loads.
        phone.Run("button positive", "button positive", "button positive");
        return phone;
    }

    [Fact]
    public void AnSmsMatchedByAConfigurationWithAnEmailRecipientIsForwardedByEmail()
    {
        using var phone = PhoneWithEmailConfiguration("tap Outlook");

        // "work" runs the pending jobs and "mail" lists what the mail service received, so the
        // last line is the forwarded message.
        var lines = phone.Run("sms +15550002 Your code is 1234", "work", "mail");

        Assert.Contains("work SendEmailWorker: succeeded", lines);
        Assert.Equal("mail: to me@example.org, subject Forwarded message from +15550002, body Your code is 1234, attachments []", lines[^1]);
    }

    [Fact]
    public void WithNoAccountTheSendStopsWithItsNotificationAndSigningInFromItSendsTheMailThatWaited()
    {
        // Two backs leave Settings with no sending account, so the configuration is saved without
        // one.
        using var phone = PhoneWithEmailConfiguration("back", "back");

        var lines = phone.Run("sms +15550002 Waiting", "work", "notifications", "mail");
        Assert.Contains("work SendEmailWorker: failed", lines);
        Assert.Equal(NoAccountNotification, lines[^1]);

        // Opening the notification leads to sign-in. The next "work" then sends the message that
        // had been waiting since the failed send.
        lines = phone.Run("notification 1", "tap Google", "work", "mail");
        Assert.Contains("screen OauthSetProxyEmailAccountActivity", lines);
        Assert.Equal("mail: to me@example.org, subject Forwarded message from +15550002, body Waiting, attachments []", lines[^1]);
    }

    [Fact]
    public void AnExpiredAccessTokenIsRefreshedOnceAndTheSendGoesThrough()
    {
        using var phone = PhoneWithEmailConfiguration("tap Outlook");

        // "mail expire" comes before the SMS, so the first send meets the expired token. Exactly
        // one message must reach the mail service, so the retry after the refresh does not send
        // twice.
        var lines = phone.Run("mail expire", "sms +15550002 Expired", "work", "mail");

        Assert.Contains("work SendEmailWorker: succeeded", lines);
        Assert.Single(lines, line => line.StartsWith("mail: to "));
    }

    [Fact]
    public void ALasting401RemovesTheAccountAndShowsItsNotification()
    {
        using var phone = PhoneWithEmailConfiguration("tap Outlook");

        var lines = phone.Run("mail revoke", "sms +15550002 Revoked", "work", "notifications", "mail");
        Assert.Contains("work SendEmailWorker: failed", lines);
        Assert.Equal(NoAccountNotification, lines[^1]);

        // The account is no longer listed in Settings after the 401.
        Assert.DoesNotContain(phone.Run("menu Settings", "screen"), line => line.Contains("Signed in with"));
    }

    [Fact]
    public void RemovingTheAccountFromSettingsDeletesIt()
    {
        using var phone = PhoneWithEmailConfiguration("tap Outlook");

        phone.Run("menu Settings", "tap Signed in with Outlook", "button positive");

        var screen = phone.Run("screen");
        Assert.DoesNotContain(screen, line => line.Contains("Signed in with"));
        // With the account gone, the next send raises the same no-account notification.
        Assert.Contains(phone.Run("sms +15550002 After", "work", "notifications"), line => line == NoAccountNotification);
    }
}
