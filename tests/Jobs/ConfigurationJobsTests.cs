namespace Taltedex.Tests.Jobs;

/// <summary>The jobs on configurations, as the phone's user does them.</summary>
public class ConfigurationJobsTests
{
    /// <summary>A new configuration named, forwarding SMS, received on SIM Work; it ends on the senders' section.</summary>
    internal static string[] NewConfigurationForSmsOnWork(string name) =>
    [
        "tap ConfigurationsFragmentAdd",
        "type EditConfigurationNameFragmentName " + name,
        "tap EditConfigurationNameFragmentNext",
        "tap EditConfigurationActionsFragmentSms",
        "tap EditConfigurationActionsFragmentNext",
        "tap EditConfigurationIncomingSubscriptionsFragmentPermissionsUnlock",
        "tap Work",
        "tap EditConfigurationIncomingSubscriptionsFragmentNext",
    ];

    /// <summary>
    /// A new configuration filled in the short way: SMS from everyone on SIM Work, forwarded as
    /// received to one number. It ends on the Save section.
    /// </summary>
    static readonly string[] ShortConfiguration =
    [
        .. NewConfigurationForSmsOnWork("Home"),
        "tap EditConfigurationScopeFragmentEveryone",
        "tap EditConfigurationDrawerItemViewTitle:9",
        "tap EditContactsFragmentAdd",
        "type EditContactDialogResource +15550003",
        "button positive",
        "tap Message",
        "tap EditConfigurationStaticContentFragmentDynamic",
        "tap Save",
    ];

    /// <summary>Saves from the Save section: allows the battery exemption, then leaves the quota dialog the list opens.</summary>
    static readonly string[] SaveAndBackToTheList = ["tap EditConfigurationSaveFragmentDone", "button positive", "tap Cancel"];

    /// <summary>On the text rules section: a rule that forwards only a text holding "code" anywhere.</summary>
    static readonly string[] TextRuleRequiringCode =
    [
        "tap EditSubstringsFragmentAdd",
        "type EditSubstringDialogFindText code",
        "tap EditSubstringDialogMiddle",
        "tap EditSubstringDialogRequireExist",
        "tap EditSubstringDialogReplaceCheckbox",
        "button positive",
    ];

    /// <summary>
    /// Returns a phone with Home saved, active and the list on screen; callers dispose it.
    /// </summary>
    static PhoneSession PhoneWithShortConfigurationSaved()
    {
        var phone = new PhoneSession("sim 1 Work +15550001");
        phone.Run(ShortConfiguration);
        phone.Run(SaveAndBackToTheList);
        return phone;
    }

    /// <summary>
    /// Screen lines carry leading spaces for depth, so they are trimmed before an exact match.
    /// </summary>
    static bool Shows(string[] lines, string line) => lines.Any(l => l.Trim() == line);

    [Fact]
    public void AConfigurationMadeThroughItsSectionsIsSavedWithThemAndListed()
    {
        // Two SIMs let the outgoing SIM differ from the incoming one; Ann is the contact browsed
        // for below.
        using var phone = new PhoneSession("sim 1 Work +15550001", "sim 2 Home +15550009", "contact Ann +15550002");
        phone.Run(NewConfigurationForSmsOnWork("Office"));
        phone.Run([
            "tap EditConfigurationScopeFragmentSome",
            "tap EditConfigurationScopeFragmentNext",
            // From Ann, picked from the phone's contacts (by her phone number).
            "tap EditContactsFragmentAdd",
            "tap EditContactDialogBrowse",
            "button positive",
            "button positive",
            "tap EditConfigurationFromContactsFragmentNext",
            "tap EditConfigurationFromGroupsFragmentNext",
            "tap EditConfigurationContactMatchesFragmentNext",
            "tap EditConfigurationToSenderFragmentNegative",
            "tap EditConfigurationToSenderFragmentNext",
            "tap EditContactsFragmentAdd",
            "type EditContactDialogResource +15550003",
            "button positive",
            "tap EditContactsFragmentAdd",
            "type EditContactDialogResource bob@example.com",
            "button positive",
            // An e-mail recipient asks for a sending account: Settings opens on the choice, left unchosen.
            "tap EditConfigurationToContactsFragmentNext",
            "button positive",
            "back",
            "back",
            "tap EditConfigurationToGroupsFragmentNext",
            "tap EditConfigurationOutgoingSubscriptionFragmentIncomingSubscriptionCheck",
            "tap Home",
            "tap EditConfigurationOutgoingSubscriptionFragmentNext",
            "tap EditConfigurationStaticContentFragmentDynamic",
            "tap EditConfigurationStaticContentFragmentNext",
            .. TextRuleRequiringCode,
            "tap EditConfigurationDynamicContentFragmentNext",
            "tap EditConfigurationAppendFragmentNext",
            "tap EditBreakSchedulesFragmentAdd",
            "tap EditBreakScheduleDialogTue",
            "button positive",
            "tap EditConfigurationBreaksFragmentNext",
            "tap EditConfigurationSimulationFragmentNext"]);

        // Unlike SaveAndBackToTheList, more steps come after the battery dialog; the final screen
        // is the list the checks read.
        var saved = phone.Run("tap EditConfigurationSaveFragmentDone", "button positive", "back", "back", "button positive", "tap Cancel", "screen");

        Assert.Contains("finished EditConfigurationActivity", saved);
        // Saving an active configuration posts the forwarding notification with id 5.
        Assert.Contains(saved, l => l.StartsWith("notification 5 [configurationsState] Forwarding is on"));
        Assert.Contains("other app: android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS package:net.ixledex.taltedex", saved);
        Assert.True(Shows(saved, "ImageView #ConfigurationIconViewIcon <ConfigurationActive>"));
        Assert.True(Shows(saved, "TextView #ConfigurationViewName \"Office\""));
        var reopened = phone.Run("tap Office", "tap EditConfigurationDrawerItemViewTitle:3", "screen",
            "tap EditConfigurationDrawerItemViewTitle:5", "screen", "tap EditConfigurationDrawerItemViewTitle:9", "screen",
            "tap EditConfigurationDrawerItemViewTitle:11", "screen", "tap EditConfigurationDrawerItemViewTitle:13", "screen",
            "tap EditConfigurationDrawerItemViewTitle:16", "screen");
        // Four boxes in order: incoming Work on and Home off, then outgoing Work off and Home on.
        var sims = reopened.Where(l => l.Contains("#CheckableSubscriptionViewChecked")).Select(l => l.Trim()).ToArray();
        Assert.Equal(["CheckBox #CheckableSubscriptionViewChecked [x]", "CheckBox #CheckableSubscriptionViewChecked [ ]",
            "CheckBox #CheckableSubscriptionViewChecked [ ]", "CheckBox #CheckableSubscriptionViewChecked [x]"], sims);
        Assert.True(Shows(reopened, "TextView #ContactNameViewName \"Ann\""));
        // Ann from the senders' section, then the two recipients in the order they were added.
        Assert.Equal(["+15550002", "+15550003", "bob@example.com"],
            reopened.Where(l => l.Contains("#ContactViewPhoneNumber")).Select(l => l.Split('"')[1]));
        Assert.True(Shows(reopened, "TextView #SubstringViewRequiredLabel \"Forward only if code is found\""));
        // A break with only its day chosen is described from 00:00.
        Assert.Contains(reopened, l => l.Contains("#BreakScheduleViewDescription \"Tuesdays, from 00:00"));
    }

    [Fact]
    public void ASimulationOfAnUnsavedConfigurationShowsItsRecipientsOrWhyTheMessageIsIgnored()
    {
        using var phone = new PhoneSession("sim 1 Work +15550001", "contact Ann +15550002");
        phone.Run(ShortConfiguration);
        // Section 13 is the text rules section, where the rule is added.
        phone.Run("tap EditConfigurationDrawerItemViewTitle:13");
        phone.Run(TextRuleRequiringCode);
        // The simulated message comes from Ann's number, given as a resource.
        phone.Run("tap Simulate", "tap EditConfigurationSimulationFragmentAddContact", "type EditContactDialogResource +15550002", "button positive");

        var forwarded = phone.Run("type EditConfigurationSimulationFragmentMessageInput Your code is 1234", "tap EditConfigurationSimulationFragmentMessageButton", "screen");
        Assert.True(Shows(forwarded, "TextView \"Simulated forward\""));
        Assert.True(Shows(forwarded, "TextView #SimulationMessageDialogFragmentContent \"Your code is 1234\""));
        // Only +15550003, the one recipient of the short configuration.
        Assert.Equal(["+15550003"], forwarded.Where(l => l.Contains("#SimulationMessageRecipientViewRecipientResource")).Select(l => l.Split('"')[1]));

        var ignored = phone.Run("button positive", "type EditConfigurationSimulationFragmentMessageInput Hello", "tap EditConfigurationSimulationFragmentMessageButton", "screen");
        // Hello lacks "code", which the rule requires.
        Assert.True(Shows(ignored, "TextView \"The text rules of this configuration leave this message out.\""));
        // The cause leads to the section that decides it; nothing was saved.
        var section = phone.Run("button positive", "screen");
        // Confirming the explanation opens the text rules section.
        Assert.Contains(section, l => l.Contains("#EditConfigurationDynamicContentFragmentInstructions"));
        // The whole session output holds no forwarding notification, so the simulation saved and
        // activated nothing.
        Assert.DoesNotContain(phone.Output, l => l.StartsWith("notification 5 [configurationsState]"));

        // Two rules selected together move down together.
        string[] RuleRequiring(string find) => ["tap EditSubstringsFragmentAdd", "type EditSubstringDialogFindText " + find, "tap EditSubstringDialogMiddle", "tap EditSubstringDialogRequireExist", "button positive"];
        phone.Run([.. RuleRequiring("pin"), .. RuleRequiring("otp")]);
        // Before: code, pin, otp. Moving both selected rules down one place puts otp first and
        // keeps code before pin.
        var moved = phone.Run("long Forward only if code is found", "tap Forward only if pin is found", "menu MoveDown", "screen");
        Assert.Equal(["Forward only if otp is found", "Forward only if code is found", "Forward only if pin is found"],
            moved.Where(l => l.Contains("#SubstringViewRequiredLabel")).Select(l => l.Split('"')[1]));
    }

    [Fact]
    public void AListedConfigurationIsToggledCopiedUnderFreeNamesAndDeleted()
    {
        using var phone = PhoneWithShortConfigurationSaved();

        // Deactivating dismisses the forwarding notification, as Home was the only active
        // configuration.
        var toggled = phone.Run("long Home", "menu ToggleActivate", "screen");
        Assert.Contains("toast: 1 configuration deactivated.", toggled);
        Assert.Contains("notification 5 dismissed", toggled);
        Assert.True(Shows(toggled, "ImageView #ConfigurationIconViewIcon <ConfigurationInactive>"));

        // The first copy takes Copy of Home, the second the first free number, (2).
        var copied = phone.Run("long Home", "menu Copy", "long Home", "menu Copy", "screen");
        Assert.Equal(["Home", "Copy of Home", "Copy of Home (2)"], copied.Where(l => l.Contains("#ConfigurationViewName")).Select(l => l.Split('"')[1]));

        // Item numbers after the colon count from 1, so :2 is Copy of Home.
        var deleted = phone.Run("long ConfigurationViewName:2", "menu Delete", "button positive", "screen");
        Assert.Equal(["Home", "Copy of Home (2)"], deleted.Where(l => l.Contains("#ConfigurationViewName")).Select(l => l.Split('"')[1]));
    }

    [Fact]
    public void ExportedConfigurationsAreImportedWithTheirSimsOnlyOnThePhoneThatExportedThem()
    {
        using var phone = PhoneWithShortConfigurationSaved();
        Assert.Contains("toast: Configurations exported.", phone.Run("long Home", "menu Export"));
        // Export writes Documents/configurations.json in the phone's data directory; copying it
        // there is enough for the other phone to import it.
        var file = Path.Combine("Documents", "configurations.json");

        // On the same phone: a free name, and the SIM kept.
        var again = phone.Run("menu Import", "screen", "tap Cancel", "tap ConfigurationViewName:2", "tap EditConfigurationDrawerItemViewTitle:3", "screen");
        Assert.Contains("toast: Configurations imported.", again);
        Assert.Equal(["Home", "Home (2)"], again.Where(l => l.Contains("#ConfigurationViewName")).Select(l => l.Split('"')[1]));
        Assert.True(Shows(again, "CheckBox #CheckableSubscriptionViewChecked [x]"));

        // On another phone the readiness checklist follows the import (permissions, then the quota); the SIM is
        // dropped, so all SIMs count.
        using var other = new PhoneSession("sim 1 Work +15550001");
        // The other phone has its own data directory, whose Documents folder must exist before the
        // copy.
        Directory.CreateDirectory(Path.Combine(other.DataDirectory, "Documents"));
        File.Copy(Path.Combine(phone.DataDirectory, file), Path.Combine(other.DataDirectory, file));
        var imported = other.Run("menu Import", "screen");
        Assert.Contains("toast: Configurations imported.", imported);
        Assert.True(Shows(imported, "TextView #ConfigurationViewName \"Home\""));
        Assert.Contains("permission android.permission.RECEIVE_SMS: granted", imported);
        Assert.True(Shows(imported, "TextView \"Forwards left\""));
        // On the other phone's SIM section, with the SIM dropped, "all SIMs" is ticked and Work is
        // not.
        var checklist = other.Run("tap Cancel", "tap Home", "tap EditConfigurationDrawerItemViewTitle:3", "tap EditConfigurationIncomingSubscriptionsFragmentPermissionsUnlock", "screen");
        Assert.True(Shows(checklist, "CheckBox #EditConfigurationIncomingSubscriptionsFragmentAllSubscriptionsCheck [x]"));
        Assert.True(Shows(checklist, "CheckBox #CheckableSubscriptionViewChecked [ ]"));
    }

    [Fact]
    public void TheShortcutsAndTheNotificationActionAddActivateAndDeactivateConfigurations()
    {
        using var phone = PhoneWithShortConfigurationSaved();
        var notification = phone.Run("notifications").Single(l => l.Contains("[configurationsState]"));
        // The index is the second field of the line split on spaces and colons; action 0
        // deactivates.
        var index = notification.Split(' ', ':')[1];

        var deactivated = phone.Run($"notification {index} 0");
        Assert.Contains("toast: 1 configuration deactivated.", deactivated);
        Assert.Contains("notification 5 dismissed", deactivated);

        var activated = phone.Run("shortcut activate_all_configurations");
        Assert.Contains("toast: 1 configuration activated.", activated);
        Assert.Contains(activated, l => l.StartsWith("notification 5 [configurationsState]"));

        Assert.Contains("toast: 1 configuration deactivated.", phone.Run("shortcut deactivate_all_configurations"));
        var added = phone.Run("shortcut add_configuration", "screen");
        Assert.Equal("activity: EditConfigurationActivity", added.First(l => l.StartsWith("activity:")));
    }

    [Fact]
    public void TheStartChecklistAsksToSendSmsForAConfigurationThatOnlyRepliesToTheSender()
    {
        var first = new PhoneSession("sim 1 Work +15550001");
        first.Run(PremiumAndUpdatesTests.FirstConfiguration);
        // SEND_SMS taken back, as after an import on another phone.
        var grants = Path.Combine(first.DataDirectory, "grants");
        // Removing the line from the grants file revokes the permission for the restarted phone.
        File.WriteAllLines(grants, File.ReadAllLines(grants).Where(l => l != "android.permission.SEND_SMS"));

        using var phone = first.Restart("sim 1 Work +15550001");

        // The start checklist on restart asks for SEND_SMS again and it is granted.
        Assert.Contains("permission android.permission.SEND_SMS: granted", phone.Output);
    }

    [Fact]
    public void TheFixedMessageBoxTakesTextOnlyWhileTheFixedMessageIsChosen()
    {
        using var phone = new PhoneSession("sim 1 Work +15550001");
        // Stops just before choosing the dynamic message, on the message section with the fixed
        // message not chosen.
        phone.Run(ShortConfiguration.TakeWhile(step => step != "tap EditConfigurationStaticContentFragmentDynamic").ToArray());

        // Typing into the disabled box throws rather than being ignored.
        Assert.Throws<InvalidOperationException>(() => phone.Run("type EditConfigurationStaticContentFragmentMessage Call me back"));
        phone.Run("tap EditConfigurationStaticContentFragmentStatic", "type EditConfigurationStaticContentFragmentMessage Call me back", "tap Save");
        // Saves from the Save section reached by the tap Save above.
        phone.Run(SaveAndBackToTheList);
        // Opened again, the fixed message is chosen and its box takes text.
        var reopened = phone.Run("tap Home", "tap Message", "type EditConfigurationStaticContentFragmentMessage Call me later", "screen");
        Assert.True(Shows(reopened, "RadioButton #EditConfigurationStaticContentFragmentStatic [x] \"Send this fixed message\""));
    }

    [Fact]
    public void AnEmptyNameShowsItsErrorAndKeepsTheConfigurationFromBeingSaved()
    {
        using var phone = new PhoneSession("sim 1 Work +15550001");
        Assert.True(Shows(phone.Run("tap ConfigurationsFragmentAdd", "screen"), "TextView #EditConfigurationNameFragmentError \"Enter a name.\""));
        // Skip(1) leaves out the Add tap, done above; the name typed is Home.
        phone.Run(ShortConfiguration.Skip(1).ToArray());

        // Typing with no text empties the name; the error must show on the name section and stay
        // after moving to Save.
        var emptied = phone.Run("tap Name", "type EditConfigurationNameFragmentName", "screen", "tap Save", "screen");
        Assert.True(Shows(emptied, "TextView #EditConfigurationNameFragmentError \"Enter a name.\""));
        // An empty name disables Done and takes Save out of the menu.
        Assert.True(Shows(emptied, "ImageButton #EditConfigurationSaveFragmentDone disabled"));
        // An exact line with its indentation, as this check does not trim.
        Assert.DoesNotContain("  menu Save \"Save\"", emptied);
        // Restoring the name enables Done again: the line has no disabled suffix.
        Assert.True(Shows(phone.Run("tap Name", "type EditConfigurationNameFragmentName Home", "tap Save", "screen"), "ImageButton #EditConfigurationSaveFragmentDone"));
    }
}
