using System.IO;
using Android.Host;
using Taltedex.Android.Core.ImportExport;
using Taltedex.Android.Core.Storage;
using static Taltedex.Tests.Storage.FreshDevice;

namespace Taltedex.Tests.ImportExport;

public class ConfigurationsFileTests
{
    static global::Android.Net.Uri FileUri(string name) => global::Android.Net.Uri.Parse("file://" + Path.Combine(Device.DataDirectory, name));

    /// <summary>
    /// The exported configuration used one group for both lists, so an import that mapped them to
    /// different groups fails here.
    /// </summary>
    static Configuration Imported(Repository repository, long id)
    {
        var configuration = repository.GetConfiguration(id);
        Assert.Equal(configuration.FromGroupIds, configuration.ToGroupIds);
        return configuration;
    }

    [Fact]
    public void ConfigurationsExportToAFileAndImportBackKeepingDeviceIdsOnlyOnTheSameDevice()
    {
        Start();
        var repository = Repository.GetInstance();
        var group = new Group { Name = "Family", Contacts = [new() { ContactId = 7, Resource = "+15550007" }] };
        repository.SaveGroup(group);
        var configuration = new Configuration
        {
            Name = "Bank codes", IsActive = true, Targets = Configuration.Target.Sms | Configuration.Target.Mms, IncomingSubscriptionIds = [2],
            FromContacts = [new() { ContactId = 8, Resource = "+15550008" }], FromGroupIds = [group.Id.Value], ToGroupIds = [group.Id.Value],
            ContactMatches = [new() { Match = "Bank", MatchPositions = ContactMatch.Positions.Everywhere }], ToContacts = [new() { Resource = "me@example.org" }],
            OutgoingSubscriptionId = 1, FixedMessage = "Fwd:", Substrings = [new() { Find = "code", FindPositions = Substring.Positions.End, FindMode = Substring.Mode.Optional, Replace = "PIN", OrderIndex = 3 }],
            SenderInfoToAppend = Configuration.SenderInfoAppend.Phone, BreakSchedules = [new() { OnDays = BreakSchedule.Days.Everyday, FromHour = 23, ToHour = 7, ToMinute = 30 }]
        };
        repository.SaveConfiguration(configuration);
        var file = FileUri("configurations.json");
        var provider = new ConfigurationsFileProvider(Device.Application);

        provider.Export([configuration.Id.Value], file);
        var sameDevice = Imported(repository, provider.Import(file).Single());
        // The first import runs on the exporting device; a new AndroidId makes the second look
        // like another device, which drops SIMs and contact ids.
        Device.AndroidId = "0123456789abcdef";
        var otherDevice = Imported(repository, provider.Import(file).Single());

        // The original keeps the plain name, so the two imports take the first free numbers, (2)
        // then (3); each import also copies the group.
        Assert.Equal("Bank codes (2)", sameDevice.Name);
        Assert.Equal("Bank codes (3)", otherDevice.Name);
        Assert.Equal(["Family", "Family (2)", "Family (3)"], repository.GetGroups().Select(g => g.Name));
        var sameDeviceGroup = repository.GetGroup(sameDevice.FromGroupIds.Single());
        Assert.Equal("Family (2)", sameDeviceGroup.Name);
        Assert.Equal(Describe(group.Contacts), Describe(sameDeviceGroup.Contacts));
        // Id, name and the remapped group ids are copied over first, so every other field of the
        // same-device import must equal the original.
        configuration.Id = sameDevice.Id;
        configuration.Name = sameDevice.Name;
        configuration.FromGroupIds = configuration.ToGroupIds = sameDevice.FromGroupIds;
        Assert.Equal(Describe(configuration), Describe(sameDevice));
        Assert.Equal("Family (3)", repository.GetGroup(otherDevice.FromGroupIds.Single()).Name);
        // On another device the group's contact loses its ContactId but keeps its resource.
        Assert.Equal([null], repository.GetGroup(otherDevice.FromGroupIds.Single()).Contacts.Select(c => c.ContactId));
        Assert.Empty(otherDevice.IncomingSubscriptionIds);
        Assert.Null(otherDevice.OutgoingSubscriptionId);
        Assert.Equal([(null, "+15550008")], otherDevice.FromContacts.Select(c => (c.ContactId, c.Resource)));
        Assert.Equal(Describe(configuration.Substrings), Describe(otherDevice.Substrings));
    }

    [Fact]
    public void AFileOfANewerVersionIsRefusedWithNothingImported()
    {
        Start();
        var file = FileUri("newer.json");
        // The import must refuse on the version alone, leaving no configuration saved.
        File.WriteAllText(file.Path, "{\"version\":2,\"data\":\"\"}");

        Assert.Throws<IncompatibleVersionException>(() => new ConfigurationsFileProvider(Device.Application).Import(file));
        Assert.Empty(Repository.GetInstance().GetConfigurations());
    }
}
