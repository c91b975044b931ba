namespace Taltedex.Tests.Jobs;

public class ForwardingTests
{
    const string Ann = "+15550002";

    /// <summary>
    /// A phone with two SIMs and the contact Ann, on which the user made a configuration on the
    /// configuration screens: SMS and calls from Ann received on SIM Work are forwarded by SMS to
    /// +15550003 with the sender's name and number, a call as "Missed call". The quota dialog that
    /// follows the save is answered by watching a video (no ad, so the app's gift) or cancelled.
    /// The steps given run on the Breaks section.
    /// </summary>
    static PhoneSession ConfiguredPhone(bool watchVideo = true, bool workRoams = false, params string[] breaks)
    {
        var phone = new PhoneSession("sim 1 Work +15550001" + (workRoams ? " roaming" : ""), "sim 2 Home +15550011", $"contact Ann {Ann}");
        phone.Run(
            "tap ConfigurationsFragmentAdd", "type EditConfigurationNameFragmentName Fwd", "tap EditConfigurationNameFragmentNext",
            "tap EditConfigurationActionsFragmentSms", "tap EditConfigurationActionsFragmentCalls", "tap EditConfigurationActionsFragmentNext",
            "tap EditConfigurationIncomingSubscriptionsFragmentAllSubscriptionsCheck", "tap CheckableSubscriptionViewChecked:1",
            "tap EditConfigurationIncomingSubscriptionsFragmentNext",
            "tap EditConfigurationScopeFragmentSome", "tap EditConfigurationScopeFragmentNext",
            "tap EditContactsFragmentAdd", $"type EditContactDialogResource {Ann}", "button positive",
            "tap EditConfigurationFromContactsFragmentNext", "tap EditConfigurationFromGroupsFragmentNext",
            "tap EditConfigurationContactMatchesFragmentNext",
            "tap EditConfigurationToSenderFragmentNegative", "tap EditConfigurationToSenderFragmentNext",
            "tap EditContactsFragmentAdd", "type EditContactDialogResource +15550003", "button positive",
            "tap EditConfigurationToContactsFragmentNext", "tap EditConfigurationToGroupsFragmentNext",
            "tap EditConfigurationOutgoingSubscriptionFragmentNext",
            "tap EditConfigurationStaticContentFragmentDynamic", "tap EditConfigurationStaticContentFragmentNext",
            "tap EditConfigurationDynamicContentFragmentNext",
            "type EditConfigurationCallNotificationContentFragmentContent Missed call", "tap EditConfigurationCallNotificationContentFragmentNext",
            "tap EditConfigurationAppendFragmentName", "tap EditConfigurationAppendFragmentPhone", "tap EditConfigurationAppendFragmentNext");
        phone.Run(breaks);
        phone.Run("tap EditConfigurationBreaksFragmentNext", "tap EditConfigurationSimulationFragmentNext",
            "tap EditConfigurationSaveFragmentDone", "button positive");
        phone.Run(watchVideo ? ["button positive", "button positive"] : ["button neutral"]);
        return phone;
    }

    static string[] Sent(string[] lines) => lines.Where(l => l.StartsWith("sms to ")).ToArray();

    /// <summary>Taps the notification with that title, as the user would.</summary>
    static string[] TapNotification(PhoneSession phone, string title)
    {
        var line = phone.Run("notifications").Single(l => l.Contains($"] {title}:"));
        return phone.Run($"notification {line.Split(' ', ':')[1]}");
    }

    [Fact]
    public void AnSmsFromAMatchingSenderOnAMatchingSimIsSavedAndForwardedWithTheSendersInfo()
    {
        using var phone = ConfiguredPhone();

        var lines = phone.Run($"sms {Ann} hello 1", "work");

        Assert.Equal([$"sms to +15550003 via sim 1: From Ann ({Ann}):\\nhello"], Sent(lines));
        Assert.Contains("work SendSmsWorker: succeeded", lines);
        Assert.Contains(phone.Run("menu Messages", "screen"), l => l.Contains($"#MessageViewMessageContent \"From Ann ({Ann}):\\nhello\""));
    }

    [Fact]
    public void ALongSmsIsSentInPartsAndEachPartsSentStatusIsRecorded()
    {
        using var phone = ConfiguredPhone();
        var text = string.Join(' ', Enumerable.Range(0, 40).Select(i => $"word{i:D3}"));

        var sent = Sent(phone.Run($"sms {Ann} {text} 1", "work"));

        Assert.Equal(3, sent.Length);
        Assert.Equal($"From Ann ({Ann}):\\n{text}", string.Concat(sent.Select(l => l[(l.IndexOf(": ") + 2)..])));
        // The recipient shows a time sent only when every part has one.
        var message = phone.Run("menu Messages", "tap MessageViewReceivedFrom", "screen");
        Assert.Contains(message, l => l.Contains("#MessageRecipientViewSentAt \""));
    }

    [Fact]
    public void AnSmsThatNoActiveConfigurationTakesIsNotForwarded()
    {
        using var phone = ConfiguredPhone();

        var lines = phone.Run("sms +15550009 from a stranger 1", $"sms {Ann} on the other SIM 2", "work");

        Assert.Equal(2, lines.Count(l => l == "work IncomingSmsWorker: succeeded"));
        Assert.Empty(Sent(lines));
    }

    [Fact]
    public void AnSmsInsideABreakScheduleIsNotForwarded()
    {
        // A break every day from 00:00 to 00:00: all day long. Its dialog, opened again and left with
        // back, leaves it as it is when a Monday break is added after it.
        using var phone = ConfiguredPhone(true, false, "tap EditBreakSchedulesFragmentAdd",
            "tap EditBreakScheduleDialogSun", "tap EditBreakScheduleDialogMon", "tap EditBreakScheduleDialogTue", "tap EditBreakScheduleDialogWed",
            "tap EditBreakScheduleDialogThu", "tap EditBreakScheduleDialogFri", "tap EditBreakScheduleDialogSat", "button positive",
            "tap BreakScheduleViewDescription", "back", "tap EditBreakSchedulesFragmentAdd", "tap EditBreakScheduleDialogMon", "button positive", "screen");
        Assert.Equal(2, phone.Output.Count(l => l.Contains("#BreakScheduleViewDescription ")));

        var lines = phone.Run($"sms {Ann} hello 1", "work");

        Assert.Contains("work IncomingSmsWorker: succeeded", lines);
        Assert.Empty(Sent(lines));
    }

    [Fact]
    public void AForwardOnlyIfNotFoundRuleDropsATextThatHasTheWordAtAnyOfItsPositions()
    {
        // The rule looks at the start and at the end, as the dialog offers it.
        using var phone = ConfiguredPhone(true, false, "tap Text rules", "tap EditSubstringsFragmentAdd",
            "type EditSubstringDialogFindText spam", "tap EditSubstringDialogRequireAbsent", "button positive", "tap Breaks");

        var lines = phone.Run($"sms {Ann} offer spam 1", $"sms {Ann} clean text 1", "work");

        Assert.Equal([$"sms to +15550003 via sim 1: From Ann ({Ann}):\\nclean text"], Sent(lines));
    }

    [Fact]
    public void ARingingCallIsForwardedAsTheCallNotificationText()
    {
        using var phone = ConfiguredPhone();

        var lines = phone.Run($"call {Ann} 1", "work");

        Assert.Equal([$"sms to +15550003 via sim 1: From Ann ({Ann}):\\nMissed call"], Sent(lines));
    }

    [Fact]
    public void WithoutQuotaTheSendStopsWithANotificationAndTheQuotaThatArrivesSendsIt()
    {
        using var phone = ConfiguredPhone(watchVideo: false);

        var lines = phone.Run($"sms {Ann} hello 1", "work");

        Assert.Contains("work SendSmsWorker: failed", lines);
        Assert.Contains(lines, l => l.Contains("[error] No forwards left:"));
        Assert.Empty(Sent(lines));

        // The notification opens the quota dialog; no ad loads, so the app gives its gift.
        TapNotification(phone, "No forwards left");
        phone.Run("button positive", "button positive");
        Assert.Equal([$"sms to +15550003 via sim 1: From Ann ({Ann}):\\nhello"], Sent(phone.Run("work")));
    }

    [Fact]
    public void WithThePreferenceOnNothingIsSentWhileTheSimRoamsAndTheNotificationSaysWhy()
    {
        using var phone = ConfiguredPhone(workRoams: true);
        phone.Run("menu Settings", "tap Pause when roaming", "back");

        var lines = phone.Run($"sms {Ann} hello 1", "work");

        Assert.Contains("work SendSmsWorker: failed", lines);
        Assert.Contains(lines, l => l.Contains("[error] Forwarding paused: Forwarding is off while roaming."));
        Assert.Empty(Sent(lines));
    }

    [Fact]
    public void AfterARestartWithoutTheSendingSimTheAppSaysTheSimIsNotActiveAndDropsTheMessage()
    {
        // The configuration sends on SIM Home; the user allowed the app its permissions and the battery exemption.
        var first = ConfiguredPhone(true, false, "tap Sending SIM", "tap EditConfigurationOutgoingSubscriptionFragmentIncomingSubscriptionCheck", "tap Home", "tap Breaks");
        using var phone = first.Restart("sim 1 Work +15550001", $"contact Ann {Ann}");

        var lines = phone.Run($"sms {Ann} hello 1", "work");

        Assert.DoesNotContain(phone.Output, l => l.Contains("Battery optimization is on"));
        Assert.Contains(lines, l => l.Contains("[error] SIM not active:"));
        Assert.Contains("work IncomingSmsWorker: failed", lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("work SendSmsWorker"));
        Assert.Empty(Sent(lines));
    }

    [Theory]
    [InlineData("boot")]
    [InlineData("locale")]
    public void BootAndLocaleChangeRepostTheActiveNotificationAndTheShortcuts(string command)
    {
        using var phone = ConfiguredPhone();

        var lines = phone.Run(command);

        Assert.Contains(lines, l => l.StartsWith("notification ") && l.Contains("[configurationsState] Forwarding is on:") && l.EndsWith("| actions: Deactivate all"));
        Assert.Contains("shortcut add_configuration: Add configuration", lines);
        Assert.Contains("shortcut deactivate_all_configurations: Deactivate all", lines);
    }
}
