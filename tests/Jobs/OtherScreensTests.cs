namespace Taltedex.Tests.Jobs;

/// <summary>
/// The screens around the configurations: groups, the message history and resends,
/// settings and developer support, as the phone's user reaches them.
/// </summary>
public class OtherScreensTests
{
    /// <summary>
    /// The group Family of Ann and Bob, both picked from the phone's contacts (the picker gives the
    /// newest, so Bob joins the phone between the two picks); then the configuration Work, which
    /// forwards their SMS to +15550009, its senders being that group alone. It ends on the quota
    /// dialog that follows the save.
    /// </summary>
    static readonly string[] FamilyGroupAndItsConfiguration =
    [
        "menu Groups",
        "tap CheckableGroupsFragmentAdd",
        "type EditGroupName Family",
        "tap EditContactsFragmentAdd",
        "tap EditContactDialogBrowse",
        "button positive",
        "button positive",
        "contact Bob +15550003",
        "tap EditContactsFragmentAdd",
        "tap EditContactDialogBrowse",
        "button positive",
        "button positive",
        "menu Save",
        "back",
        "tap ConfigurationsFragmentAdd",
        "type EditConfigurationNameFragmentName Work",
        "tap EditConfigurationNameFragmentNext",
        "tap EditConfigurationActionsFragmentSms",
        "tap EditConfigurationActionsFragmentNext",
        "tap EditConfigurationIncomingSubscriptionsFragmentNext",
        "tap EditConfigurationScopeFragmentSome",
        "tap From groups",
        "menu Edit",
        "tap CheckableGroupViewChecked",
        "menu Done",
        "tap To contacts",
        "tap EditContactsFragmentAdd",
        "type EditContactDialogResource +15550009",
        "button positive",
        "tap Message",
        "tap EditConfigurationStaticContentFragmentDynamic",
        "tap Save",
        "tap EditConfigurationSaveFragmentDone",
        "button positive",
    ];

    /// <summary>The quota dialog's video, which never loads, leaves the app's gift of forwards.</summary>
    static readonly string[] TakeTheGift = ["button positive", "button positive"];

    /// <summary>
    /// quotaChoice is TakeTheGift for forwards, or "tap Cancel" to leave none, so every send stops.
    /// </summary>
    static PhoneSession PhoneWithFamilyConfiguration(string sim, params string[] quotaChoice)
    {
        // Ann is on the phone from the start. Bob is added between the two picks, and the picker
        // takes the newest contact.
        var phone = new PhoneSession(sim, "contact Ann +15550002");
        phone.Run(FamilyGroupAndItsConfiguration);
        phone.Run(quotaChoice);
        return phone;
    }

    /// <summary>
    /// Screen lines are indented, so they are trimmed before comparing.
    /// </summary>
    static bool Shows(string[] lines, string line) => lines.Any(l => l.Trim() == line);

    /// <summary>
    /// Takes the first quoted string of each line carrying "#id ". For example, a line with
    /// #ContactNameViewName "Ann" gives Ann. A matching line must contain a quote.
    /// </summary>
    static string[] Texts(string[] lines, string id) => lines.Where(l => l.Contains("#" + id + " ")).Select(l => l.Split('"')[1]).ToArray();

    /// <summary>Ten taps on the version item of Settings.</summary>
    static readonly string[] TenTapsOnTheVersion = Enumerable.Repeat("tap app_version", 10).ToArray();

    [Fact]
    public void AGroupOfTwoPhoneContactsSendsForItsConfigurationAndIsKeptWhileItIsItsOnlySender()
    {
        using var phone = PhoneWithFamilyConfiguration("sim 1 Work +15550001", TakeTheGift);

        var group = phone.Run("menu Groups", "tap Family", "screen");
        Assert.Equal(["Ann", "Bob"], Texts(group, "ContactNameViewName"));
        Assert.Equal(["+15550002", "+15550003"], Texts(group, "ContactViewPhoneNumber"));

        // Bob belongs to Family and is forwarded. +15550007 is in no group and is not.
        var forwarded = phone.Run("back", "back", "sms +15550003 Hello 1", "sms +15550007 Stranger 1", "work");
        Assert.Contains("sms to +15550009 via sim 1: Hello", forwarded);
        // Only one SMS goes out, so the stranger's message was not forwarded.
        Assert.Single(forwarded, l => l.StartsWith("sms to "));

        // Deleting it with an unused group: the unused one goes, Family stays and the user is told why.
        phone.Run("menu Groups", "tap CheckableGroupsFragmentAdd", "type EditGroupName Spare",
            "tap EditContactsFragmentAdd", "type EditContactDialogResource +15550008", "button positive", "menu Save");
        // Long-pressing Family selects it and tapping Spare adds Spare, so one delete covers both
        // groups.
        var deleted = phone.Run("long Family", "tap Spare", "menu Delete", "button positive", "screen");
        Assert.True(Shows(deleted, "TextView \"The group Family is used by a configuration, so it was not deleted.\""));
        Assert.Equal(["Family"], Texts(deleted, "GroupViewName"));
        // After leaving and reopening Groups, Family is still the only group.
        Assert.Equal(["Family"], Texts(phone.Run("button positive", "back", "menu Groups", "screen"), "GroupViewName"));
    }

    [Fact]
    public void TheHistoryListsFiltersOpensResendsAndDeletesTheMessagesTaken()
    {
        // No forwards left: each send stops, so the messages wait to be sent again.
        using var phone = PhoneWithFamilyConfiguration("sim 1 Work +15550001", "tap Cancel");
        // The copy, named "Copy of Work", takes the same SMS, so one message from Ann makes two
        // history rows.
        phone.Run("long Work", "menu Copy", "sms +15550002 Hello 1", "work");

        var listed = phone.Run("menu Messages", "screen");
        Assert.Equal(["Ann", "Ann"], Texts(listed, "MessageViewReceivedFrom"));
        // Both rows failed, since no forwards are left.
        Assert.Equal(2, listed.Count(l => l.Trim() == "ImageView #MessageStatusViewIcon <ErrorRed>"));
        Assert.Contains("  menu SendPending \"Send again\"", listed);

        // Filtering on the copy leaves only its own row.
        var filtered = phone.Run("menu Filter", "tap Copy of Work", "button positive", "screen");
        Assert.Equal(["Hello"], Texts(filtered, "MessageViewMessageContent"));

        var opened = phone.Run("tap MessageViewMessageContent", "screen");
        Assert.Equal(["Copy of Work"], Texts(opened, "MessageFragmentConfigurationName"));
        Assert.Equal(["+15550009"], Texts(opened, "MessageRecipientViewRecipientResource"));
        Assert.True(Shows(opened, "ImageView #MessageStatusViewIcon <ErrorRed>"));

        // Tapping the failed recipient sends it again.
        var resent = phone.Run("tap MessageRecipientViewRecipientResource", "screen");
        Assert.Contains("toast: Sending again.", resent);
        Assert.True(Shows(resent, "ImageView #MessageStatusViewIcon <Waiting>"));
        // The resend fails again because the quota is still empty.
        Assert.Contains("work SendSmsWorker: failed", phone.Run("work"));

        // Deleting from the message's screen closes it. Clearing the filter then shows the one row
        // left.
        var afterDelete = phone.Run("menu Delete", "button positive", "menu Filter", "tap MessagesFilterDialogItemViewNoFilterView", "button positive", "screen");
        Assert.Contains("finished MessageActivity", afterDelete);
        Assert.Single(Texts(afterDelete, "MessageViewMessageContent"));

        // A single failed send shows that only the remaining message was sent again.
        var pending = phone.Run("menu SendPending", "screen", "work");
        Assert.Contains("toast: Sending again the messages that failed.", pending);
        Assert.True(Shows(pending, "ImageView #MessageStatusViewIcon <Waiting>"));
        Assert.Single(pending, l => l == "work SendSmsWorker: failed");

        // A row deleted while a filter hides the other configuration's messages takes only itself.
        phone.Run("sms +15550002 Again 1", "work", "menu Filter", "tap Copy of Work", "button positive");
        // The new SMS makes a row for each configuration. With the filter on, only the copy's
        // "Again" is deleted, and Work's "Again" stays, listed above "Hello".
        var kept = phone.Run("long Again", "menu Delete", "button positive", "menu Filter", "tap MessagesFilterDialogItemViewNoFilterView", "button positive", "screen");
        Assert.Equal(["Again", "Hello"], Texts(kept, "MessageViewMessageContent"));

        // Deleted from their own screen, the last failed messages take "Send again" with them.
        var emptied = phone.Run("tap Again", "menu Delete", "button positive", "tap Hello", "menu Delete", "button positive", "screen");
        Assert.DoesNotContain("  menu SendPending \"Send again\"", emptied);
    }

    [Fact]
    public void WhileRoamingTheStoredPreferencePausesSendsAndTurningItOffSendsWhatWaited()
    {
        // The SIM is registered as roaming from the start.
        using var phone = PhoneWithFamilyConfiguration("sim 1 Work +15550001 roaming", TakeTheGift);

        // Tapping the preference turns it on, so the SMS that follows is held and a paused
        // notification is raised.
        var paused = phone.Run("menu Settings", "tap disable_when_roaming", "back", "sms +15550002 Abroad 1", "work");
        Assert.Contains(paused, l => l.EndsWith("[error] Forwarding paused: Forwarding is off while roaming."));
        Assert.Contains("work SendSmsWorker: failed", paused);
        Assert.DoesNotContain(paused, l => l.StartsWith("sms to "));

        // "screen" comes before the tap, so the checkbox shows the stored state. The tap turns it
        // off, which dismisses the notification and sends the waiting SMS.
        var resumed = phone.Run("menu Settings", "screen", "tap disable_when_roaming", "work");
        Assert.True(Shows(resumed, "CheckBox [x]"));
        Assert.Contains(resumed, l => l.StartsWith("notification ") && l.EndsWith(" dismissed"));
        Assert.Contains("sms to +15550009 via sim 1: Abroad", resumed);
    }

    [Fact]
    public void SettingsOpenOnTheChoiceOfServiceOrOnPremiumAsTheConfigurationsScreenAsks()
    {
        // A configuration that forwards by e-mail, saved without signing in.
        using var phone = new PhoneSession("sim 1 Work +15550001");
        // Two backs leave the choice of service with no account. The positive button allows the
        // battery exemption, and the quota dialog stays open for its premium choice.
        phone.Run("tap ConfigurationsFragmentAdd", "type EditConfigurationNameFragmentName Home", "tap EditConfigurationNameFragmentNext",
            "tap EditConfigurationActionsFragmentSms", "tap EditConfigurationActionsFragmentNext", "tap EditConfigurationIncomingSubscriptionsFragmentNext",
            "tap EditConfigurationScopeFragmentEveryone", "tap To contacts", "tap EditContactsFragmentAdd",
            "type EditContactDialogResource me@example.org", "button positive", "tap Message", "tap EditConfigurationStaticContentFragmentDynamic",
            "tap Save", "tap EditConfigurationSaveFragmentDone", "button positive", "back", "back", "button positive");

        // The quota dialog's premium choice.
        var premium = phone.Run("tap Get premium", "screen");
        // Premium goes through Settings to the premium screen, in that order.
        Assert.Equal(["screen GlobalPreferencesActivity", "screen PremiumInstructionsActivity"], premium.Where(l => l.StartsWith("screen ")));
        Assert.Equal("activity: PremiumInstructionsActivity", premium.First(l => l.StartsWith("activity:")));

        // The readiness checklist, run again by an import, finds no sending account.
        var checklist = phone.Run("back", "back", "long Home", "menu Export", "menu Import", "screen");
        Assert.True(Shows(checklist, "Button \"OK\""));
        // The checklist's OK opens Settings on the choice of e-mail service.
        var settings = phone.Run("button positive", "screen");
        Assert.Contains("screen GlobalPreferencesActivity", settings);
        Assert.Equal(["Google", "Outlook"], Texts(settings, "EmailServiceSelectionViewName"));
    }

    [Fact]
    public void ThePrivacyContactAndPaymentItemsSendTheirIntentsAndTheSystemIdIsCopied()
    {
        using var phone = new PhoneSession();

        var settings = phone.Run("menu Settings", "tap privacy_policy", "tap contact_developer");
        Assert.Contains("other app: android.intent.action.VIEW https://privacy-policy.example/privacy-policy", settings);
        Assert.Contains("share sheet \"Contact the developer\": android.intent.action.SEND text/plain ", settings);
        Assert.Contains("share sheet addressed to support@taltedex.example", settings);

        var premium = phone.Run("tap premium_upgrade", "screen", "tap PremiumInstructionsFragmentSystemIdCopyButton", "clipboard", "tap PremiumInstructionsFragmentCashAppView");
        // What lands on the clipboard must be exactly the system id shown on the screen.
        Assert.Equal("clipboard: " + Texts(premium, "PremiumInstructionsFragmentSystemIdView").Single(), premium.Single(l => l.StartsWith("clipboard: ")));
        Assert.Contains("other app: android.intent.action.VIEW https://cash.app/$sampledeveloper", premium);
    }

    [Fact]
    public void TenTapsOnTheVersionOpenDeveloperSupportWhichSharesTheDatabaseAndLogsThroughTheAppsProviders()
    {
        using var phone = new PhoneSession("sim 1 Work +15550001");

        // Nine taps are one short, so developer support stays closed.
        var support = phone.Run(["menu Settings", .. TenTapsOnTheVersion.SkipLast(1)]);
        Assert.DoesNotContain("screen DeveloperSupportActivity", support);
        // The tenth tap opens it. The logs file does not exist yet, because logging is only turned
        // on afterwards.
        var shared = phone.Run("tap app_version", "tap send_core_database", "tap send_logs_file", "tap enable_logging");
        Assert.Contains("screen DeveloperSupportActivity", shared);
        // The database is shared through the app's provider, and the other app reads a non-empty
        // file.
        Assert.Contains(shared, l => l.StartsWith("other app read content://net.ixledex.taltedex.databases/core.db: ") && !l.EndsWith(" 0 bytes"));
        Assert.Contains("toast: There is no logs file.", shared);

        // With logging on, an SMS the app may receive is logged (receiving is allowed by starting a configuration, then discarding it).
        phone.Run("back", "back", "tap ConfigurationsFragmentAdd", "type EditConfigurationNameFragmentName Home", "tap EditConfigurationNameFragmentNext",
            "tap EditConfigurationActionsFragmentSms", "tap EditConfigurationActionsFragmentNext", "back", "tap Discard", "sms +15550002 Hi 1");
        // The new Settings visit takes all ten taps again before developer support opens.
        var logs = phone.Run(["menu Settings", .. TenTapsOnTheVersion, "tap send_logs_file", "tap remove_premium_unlock_token"]);
        Assert.Contains(logs, l => l.StartsWith("other app read content://net.ixledex.taltedex.logs/Logs.txt: ") && !l.EndsWith(" 0 bytes"));
        Assert.Contains("toast: Premium token removed.", logs);
    }
}
