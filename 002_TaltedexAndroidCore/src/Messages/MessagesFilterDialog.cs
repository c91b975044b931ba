/*
 * Dialog that lets the user pick one configuration to filter messages by, or no filter at all. The
 * choice is kept in configurationId, where null means all configurations. The list is built from
 * the repository on first creation. After recreation it is restored from the saved bundle instead.
 * The positive button reports the choice through OnFilterSelectionComplete, and cancel raises
 * OnFilterSelectionCancel. The events are not saved in the bundle, so a recreated dialog has no
 * subscribers until a caller attaches them again.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using AlertDialog = Android.App.AlertDialog;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Messages;

internal class MessagesFilterDialog : AppCompatDialogFragment
{
    private RecyclerView configurationsRecyclerView;
    private MessagesFilterDialogAdapter configurationsAdapter;

    private long? configurationId;

    internal delegate void FilterSelectionComplete(long? configurationId);

    internal event FilterSelectionComplete OnFilterSelectionComplete;

    internal delegate void FilterSelectionCancel();

    internal event FilterSelectionCancel OnFilterSelectionCancel;

    /// <summary>
    /// Android recreates fragments through the parameterless constructor; in that case
    /// configurationId is restored from the saved bundle.
    /// </summary>
    public MessagesFilterDialog()
    {
    }

    /// <summary>
    /// Preselects the given configuration when the list is first built; null preselects the
    /// all-configurations item.
    /// </summary>
    internal MessagesFilterDialog(long? configurationId)
    {
        this.configurationId = configurationId;
    }

    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
        var builder = new AlertDialog.Builder(Activity);

        var view = Activity.LayoutInflater.Inflate(Resource.Layout.MessagesFilterDialog, null);
        configurationsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.MessagesFilterDialogRecyclerView);
        // The adapter and click handler are set up before the branch below, because both branches
        // call into the adapter.
        configurationsAdapter = new MessagesFilterDialogAdapter(Activity);
        configurationsRecyclerView.HasFixedSize = true;
        configurationsRecyclerView.SetAdapter(configurationsAdapter);
        configurationsAdapter.OnEntityTargeted += OnConfigurationItemClick;

        if (savedInstanceState == null)
        {
            InitializeInstanceState();
        }
        else
        {
            RestoreInstanceState(savedInstanceState);
        }

        builder.SetTitle(Resource.String.MessagesFilterDialogTitle);
        builder.SetView(view);
        builder.SetPositiveButton(Resource.String.MessagesFilterDialogPositive, OnPositiveClick);
        builder.SetNegativeButton(Resource.String.Cancel, OnCancelClick);

        return builder.Create();
    }

    private void InitializeInstanceState()
    {
        var configurations = Repository.GetInstance().GetConfigurations();

        var numberOfConfigurations = configurations.Length;

        // One extra slot for the all-configurations entry. For example, 2 configurations give 3
        // items: index 0 with a null id, then indices 1 and 2.
        var items = new AdapterItem<MessagesFilterDialogItem>[numberOfConfigurations + 1];

        // first item is the filter for all configurations
        var allConfigurationsItem = new AdapterItem<MessagesFilterDialogItem>();
        // Its entity's ConfigurationId is left null, which is what Select(null) and the item view
        // match on.
        items[0] = allConfigurationsItem;

        // other items are filters for each configuration
        for (var i = 0; i < numberOfConfigurations; i++)
        {
            var configuration = configurations[i];

            var configurationItem = new AdapterItem<MessagesFilterDialogItem>();
            configurationItem.Entity.ConfigurationId = configuration.Id;
            configurationItem.Entity.ConfigurationName = configuration.Name;

            items[i + 1] = configurationItem;
        }

        configurationsAdapter.AddRange(items);
        // Highlights the first item whose id equals configurationId; if none match, nothing stays
        // selected.
        configurationsAdapter.Select(configurationId);
    }

    private void RestoreInstanceState(Bundle savedInstanceState)
    {
        // These keys must match the ones written in OnSaveInstanceState.
        configurationId = Miscellaneous.GetNullableLong(savedInstanceState, "configurationId");
        var configurationsAdapterBundle = savedInstanceState.GetBundle("configurationsAdapter");
        configurationsAdapter.OnRestoreInstanceState(configurationsAdapterBundle);
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        Miscellaneous.PutNullableLong(outState, "configurationId", configurationId);

        var configurationsAdapterBundle = configurationsAdapter.OnSaveInstanceState();
        outState.PutBundle("configurationsAdapter", configurationsAdapterBundle);
    }

    /// <summary>
    /// The clicked index is not used; selection is found again by id, which also clears the
    /// previous highlight.
    /// </summary>
    private void OnConfigurationItemClick(MessagesFilterDialogItem entity, int index)
    {
        configurationId = entity.ConfigurationId;
        configurationsAdapter.Select(configurationId);
    }

    private void OnPositiveClick(object sender, DialogClickEventArgs e)
    {
        // Only the latest clicked id is reported; nothing is raised if no handler is attached.
        OnFilterSelectionComplete?.Invoke(configurationId);
    }

    private void OnCancelClick(object sender, DialogClickEventArgs e)
    {
        OnFilterSelectionCancel?.Invoke();
    }
}
