using System.Collections;
using System.IO;
using System.Reflection;
using Android.Host;
using Taltedex.Android.Core.Storage;

// The device is static: tests that use it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Taltedex.Tests.Storage;

/// <summary>
/// Gives each test a device with an empty data folder, and restarts the app's process (the repository
/// singleton and its caches) as Android would after the app was killed.
/// </summary>
static class FreshDevice
{
    static readonly string TestsFolder = Path.Combine(Path.GetTempPath(), "taltedex-tests");

    static FreshDevice()
    {
        if (Directory.Exists(TestsFolder))
            Directory.Delete(TestsFolder, true);
    }

    internal static void Start()
    {
        Device.DataDirectory = Directory.CreateDirectory(Path.Combine(TestsFolder, Guid.NewGuid().ToString("N"))).FullName;
        Device.Application = new global::Android.App.Application();
        RestartApp();
    }

    internal static void RestartApp()
    {
        const BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(Repository).GetField("instance", statics).SetValue(null, null);
        typeof(Repository).GetField("ForwardingQuotaCache", statics).SetValue(null, null);
        ((IDictionary)typeof(Repository).GetField("PurchasesCache", statics).GetValue(null)).Clear();
    }

    /// <summary>Every property of a stored entity and of the entities in it, as one text to compare.</summary>
    internal static string Describe(object value) => value switch
    {
        null => "null",
        string or ValueType => value.ToString(),
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]",
        _ => "{" + string.Join(", ", value.GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .Select(property => property.Name + "=" + Describe(property.GetValue(value)))) + "}"
    };
}
