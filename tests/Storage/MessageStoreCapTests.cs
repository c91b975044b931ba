using Android.Host;
using Taltedex.Android.Core.Messaging;
using Taltedex.Android.Core.Storage;
using static Taltedex.Tests.Storage.FreshDevice;

namespace Taltedex.Tests.Storage;

public class MessageStoreCapTests
{
    static Contact Contact(string resource) => new() { Resource = resource };

    [Fact]
    public void AtAThousandStoredMessagesAnIncomingSmsTakesTheOldestFullySentOnesPlace()
    {
        Start();
        global::Android.Content.ContentResolver.RegisterProvider(ContactsProvider.Authority, new ContactsProvider());
        var repository = Repository.GetInstance();
        var configuration = new Configuration
        {
            Name = "Everyone", IsActive = true, Targets = Configuration.Target.Sms, ForwardFromEveryone = true,
            IncomingSubscriptionIds = [], FromContacts = [], FromGroupIds = [], ContactMatches = [],
            ToContacts = [Contact("+15550003")], ToGroupIds = [], Substrings = [], BreakSchedules = []
        };
        repository.SaveConfiguration(configuration);
        // The oldest message still waits for its send; the others were sent.
        for (var i = 0; i < 1000; i++)
            repository.SaveMessage(new Message
            {
                ConfigurationId = configuration.Id.Value, Content = $"message {i}", ReceivedAt = 1_700_000_000_000 + i,
                ReceivedFrom = Contact("+15550002"), Attachments = [], EmailRecipients = [], MmsRecipients = [],
                SmsRecipients = [new() { Contact = Contact("+15550003"), Parts = [new() { PartIndex = 0, SentAt = i == 0 ? null : 1_700_000_001_000 }] }]
            });

        // Same sender as the stored messages, so the "Everyone" configuration forwards it too.
        var incoming = new IncomingSmsEvent([new("+15550002", "new")], null, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        new IncomingSmsProcessor(Device.Application).Process(incoming);

        var contents = repository.GetMessages().Select(m => m.Content).ToArray();
        // The count stays at 1000: the new message replaces one instead of growing the store.
        Assert.Equal(1000, contents.Length);
        Assert.Contains("new", contents);
        // Message 0 stays because its send is still pending.
        Assert.Contains("message 0", contents);
        // Message 1 is the oldest fully sent one, so it is the one dropped.
        Assert.DoesNotContain("message 1", contents);
        Assert.Contains("message 2", contents);
    }
}
