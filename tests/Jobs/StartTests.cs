namespace Taltedex.Tests.Jobs;

public class StartTests
{
    [Fact]
    public void TheAppStartsOnTheConfigurationsScreenAndMenusReachItsHandlers()
    {
        using var phone = new PhoneSession();

        // StartActivity opens the configurations screen and finishes itself, so back from there
        // does not return to it.
        Assert.Contains("screen ConfigurationsActivity", phone.Output);
        Assert.Contains("finished StartActivity", phone.Output);
        var screen = phone.Run("screen");
        Assert.Equal("activity: ConfigurationsActivity", screen[0]);
        Assert.Contains(screen, line => line.Contains("#ConfigurationsFragmentAdd"));

        Assert.Contains("screen GroupsActivity", phone.Run("menu Groups"));
        // Back leaves Groups for the configurations screen, whose add button opens the editor.
        Assert.Contains("screen EditConfigurationActivity", phone.Run("back", "tap ConfigurationsFragmentAdd"));
    }
}
