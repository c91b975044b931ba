using Taltedex.Android.Core.Storage;
using static Taltedex.Tests.Storage.FreshDevice;

namespace Taltedex.Tests.Storage;

public class RepositoryTests
{
    static Contact Contact(long? id, string resource) => new() { ContactId = id, Resource = resource };

    /// <summary>
    /// A configuration with every kind of child row filled, so each child table is written and read
    /// back.
    /// </summary>
    static Configuration NewConfiguration(string name, long groupId) => new()
    {
        Name = name,
        IsActive = true,
        Targets = Configuration.Target.Sms | Configuration.Target.Calls,
        IncomingSubscriptionIds = [2, 3],
        ForwardFromEveryone = false,
        FromContacts = [Contact(7, "+15550007"), Contact(null, "+15550008")],
        FromGroupIds = [groupId],
        ContactMatches = [new() { Match = "Bank", MatchPositions = ContactMatch.Positions.Start }],
        BounceToSender = true,
        ToContacts = [Contact(null, "me@example.org")],
        ToGroupIds = [groupId],
        OutgoingSubscriptionId = 1,
        FixedMessage = "Forwarded:",
        CallNotificationContent = "Call Received",
        Substrings = [new() { Find = "code \\d+", IsRegex = true, FindPositions = Substring.Positions.Everywhere, FindMode = Substring.Mode.RequireExist, Replace = null, OrderIndex = 0 }],
        SenderInfoToAppend = Configuration.SenderInfoAppend.Name | Configuration.SenderInfoAppend.Phone,
        BreakSchedules = [new() { OnDays = BreakSchedule.Days.Mon | BreakSchedule.Days.Fri, FromHour = 22, FromMinute = 30, ToHour = 6, ToMinute = 15 }]
    };

    static Message NewMessage(long configurationId) => new()
    {
        ConfigurationId = configurationId,
        IncomingSubscriptionId = 2,
        Content = "Your code 1234",
        ReceivedAt = 1_700_000_000_000,
        ReceivedFrom = Contact(7, "+15550007"),
        Attachments = [new() { FileName = "photo.jpg", ContentType = "image/jpeg", Location = "a.dat" }],
        SmsRecipients = [new() { Contact = Contact(null, "+15550100"), Parts = [new() { PartIndex = 0, SentAt = 1_700_000_000_500 }, new() { PartIndex = 1 }] }],
        EmailRecipients = [new() { Contact = Contact(null, "me@example.org") }],
        MmsRecipients = [new() { Contact = Contact(9, "+15550200"), SentAt = 1_700_000_001_000 }]
    };

    static long Count(string table)
    {
        // The table name is put into the SQL as text; only the constant names below are passed.
        using var cursor = Repository.GetInstance().ReadableDatabase.RawQuery($"select count(*) from {table}", null);
        cursor.MoveToFirst();
        return cursor.GetLong(0);
    }

    [Fact]
    public void ConfigurationWithItsChildrenReadsBackEqualAndDeletingItRemovesChildrenAndMessages()
    {
        Start();
        var repository = Repository.GetInstance();
        var group = new Group { Name = "Family", Contacts = [Contact(7, "+15550007")] };
        repository.SaveGroup(group);
        var configuration = NewConfiguration("Bank codes", group.Id.Value);
        repository.SaveConfiguration(configuration);
        // A second configuration with no children, so every child table is empty once the first is
        // deleted.
        var other = new Configuration { Name = "Other", IncomingSubscriptionIds = [], FromContacts = [], FromGroupIds = [], ContactMatches = [], ToContacts = [], ToGroupIds = [], Substrings = [], BreakSchedules = [] };
        repository.SaveConfiguration(other);
        var message = NewMessage(configuration.Id.Value);
        repository.SaveMessage(message);
        // A message under each configuration shows that deleting one configuration removes only
        // its own messages.
        repository.SaveMessage(NewMessage(other.Id.Value));

        // Read back after a restart so equality is checked against stored rows, not cached
        // objects.
        RestartApp();
        repository = Repository.GetInstance();
        Assert.Equal(Describe(configuration), Describe(repository.GetConfiguration(configuration.Id.Value)));
        Assert.Equal(Describe(configuration), Describe(repository.GetConfigurations().Single(c => c.Name == "Bank codes")));
        Assert.Equal(Describe(message), Describe(repository.GetMessages(configuration.Id.Value).Single()));

        repository.DeleteConfigurations(configuration.Id.Value);

        Assert.Null(repository.GetConfiguration(configuration.Id.Value));
        Assert.Equal(other.Id, repository.GetMessages().Single().ConfigurationId);
        string[] children = ["ConfigurationIncomingSubscriptions", "ConfigurationContacts", "ConfigurationGroups", "ContactMatches", "Substrings", "BreakSchedules"];
        Assert.All(children, table => Assert.Equal(0, Count(table)));
        // What is left of the messages' rows is the other configuration's one message.
        string[] messageTables = ["MessageAttachments", "MessageSmsRecipients", "MessageSmsRecipientParts", "MessageEmailRecipients", "MessageMmsRecipients"];
        // The remaining message has 1 attachment, 1 SMS recipient with 2 parts, 1 email and 1 MMS
        // recipient.
        Assert.Equal([1L, 1L, 2L, 1L, 1L], messageTables.Select(Count));
        // Groups referenced by the deleted configuration are kept.
        Assert.NotNull(repository.GetGroup(group.Id.Value));
    }
}
