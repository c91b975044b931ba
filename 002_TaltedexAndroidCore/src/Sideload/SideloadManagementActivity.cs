/*
 * Hosts the sideload management fragment and, on first creation, forwards the action from the
 * launching intent to the matching fragment method. The action arrives as an int extra cast to the
 * Action enum. An optional JSON manifest extra is parsed into a SideloadManifest, which only the
 * Downloading action receives. Dispatch happens in OnPostCreate, after OnCreate has found the
 * fragment, and is skipped when the activity is restored from saved state.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;

using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Sideload;

[Activity(Label = "@string/SideloadManagementActivityLabel")]
internal class SideloadManagementActivity : AppCompatActivity
{
    internal const string ActionExtra = "action";
    internal const string SideloadManifestExtra = "sideloadManifest";

    private SideloadManagementFragment sideloadManagementFragment = null!;

    /// <summary>
    /// Intents carry these values as ints, so reordering the members changes what existing intents
    /// mean.
    /// </summary>
    internal enum Action
    {
        CheckDownloadAvailable,
        Download,
        Downloading,
        Install,
    }

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        SetContentView(Resource.Layout.SideloadManagementActivity!);

        // The fragment is declared in the layout; the cast fails if that id belongs to a different
        // type.
        sideloadManagementFragment =
            (SideloadManagementFragment)SupportFragmentManager.FindFragmentById(Resource.Id
                .SideloadManagementActivitySideloadManagementFragment)!;
    }

    protected override void OnPostCreate(Bundle? savedInstanceState)
    {
        base.OnPostCreate(savedInstanceState);

        // savedInstanceState is null only on first creation, so a recreated activity does not
        // replay the action.
        if (savedInstanceState == null)
        {
            InitializeInstanceState();
        }
    }

    private void InitializeInstanceState()
    {
        var extras = Intent!.Extras!;

        // GetInt returns 0 when the extra is missing, which maps to CheckDownloadAvailable.
        var action = (Action)extras.GetInt(ActionExtra)!;

        SideloadManifest? manifest = null;

        // A missing or blank string leaves the manifest null.
        if (extras.GetString(SideloadManifestExtra) is string manifestString && !string.IsNullOrWhiteSpace(manifestString))
        {
            var manifestJson = JsonNode.Parse(manifestString)!.AsObject();

            manifest = new SideloadManifest();
            manifest.FromJson(manifestJson);
        }

        switch (action)
        {
            case Action.CheckDownloadAvailable:
                OnCheckDownloadAvailable();
                break;

            case Action.Download:
                OnDownload();
                break;

            case Action.Downloading:
                OnDownloading(manifest);
                break;

            case Action.Install:
                OnInstall();
                break;

            // Values outside the enum are ignored.
            default:
                break;
        }
    }

    private void OnCheckDownloadAvailable()
    {
        sideloadManagementFragment.CheckDownloadAvailable();
    }

    private void OnDownload()
    {
        sideloadManagementFragment.Download();
    }

    private void OnDownloading(SideloadManifest? manifest = null)
    {
        sideloadManagementFragment.Downloading(manifest);
    }

    private void OnInstall()
    {
        sideloadManagementFragment.Install();
    }
}
