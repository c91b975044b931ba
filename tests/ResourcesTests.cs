using Android.App;
using Taltedex.Android.Core;

namespace Taltedex.Tests;

public class ResourcesTests
{
    [Fact]
    public void StringsAndPluralsComeFormattedFromTheAppsResourceFiles()
    {
        // A bare Application still reads the app's own resource files.
        var context = new Application();

        Assert.Equal("From Ann (+15550100):\n", context.GetString(Resource.String.SenderInfoAppendBothFormat, "Ann", "+15550100"));
        Assert.Equal("2 configurations activated, 1 deactivated.", context.GetString(Resource.String.ToggleToFromActiveMessage, 2, 1));
        // A count of 1 takes the singular form.
        Assert.Equal("1 configuration deactivated.", context.Resources.GetQuantityString(Resource.Plurals.ToggleFromActiveMessageFormat, 1, 1));
        // A count of 0 takes the plural form in English, not the singular.
        Assert.Equal("0 configurations deactivated.", context.Resources.GetQuantityString(Resource.Plurals.ToggleFromActiveMessageFormat, 0, 0));
    }
}
