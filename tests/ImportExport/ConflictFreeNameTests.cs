using Taltedex.Android.Core.Storage;

namespace Taltedex.Tests.ImportExport;

public class ConflictFreeNameTests
{
    [Fact]
    public void AFreeNameStaysAndATakenOneGetsTheFirstFreeNumberFrom2()
    {
        List<Group> groups = [new() { Name = "Work" }, new() { Name = "Work (3)" }, new() { Name = "Home (2)" }];
        List<Configuration> configurations = [.. groups.Select(g => new Configuration { Name = g.Name })];

        // Work and Work (3) are taken, so Work gets (2), the lowest free number; Home (2) does not
        // block plain Home.
        Assert.Equal(["Work (2)", "Home"], new[] { "Work", "Home" }.Select(name => Taltedex.Android.Core.Groups.Miscellaneous.ConflictFreeName(name, groups)));
        Assert.Equal(["Work (2)", "Home"], new[] { "Work", "Home" }.Select(name => Taltedex.Android.Core.Configurations.Miscellaneous.ConflictFreeName(name, configurations)));
    }
}
