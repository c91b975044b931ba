/*
 * A recipient-groups wizard step built on a groups-list base, mirroring the contacts step with the
 * roles swapped. Whether replying to the sender is on and how many contacts the contacts step
 * chose are pushed in from outside. Each setter, and each change in this list's own count, reruns
 * RefreshState. RefreshState rewrites the instructions and error text for the actions mode and
 * decides IsComplete. The outside values survive recreation through saved instance state.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Groups;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Configurations;

internal class EditConfigurationToGroupsFragment : EditConfigurationGroupsFragment
{
    private bool _isBounceToSenderEnabled;
    private ConfigurationActionsMode _actionsMode;
    /// <summary>
    /// Number of contacts picked on the contacts step. When it is non-zero, this step counts as
    /// complete with no groups selected.
    /// </summary>
    private int _toContactsCount;

    private TextView? instructionsView;
    private TextView? errorView;

    protected override int FragmentContainerId => Resource.Id.EditConfigurationToGroupsFragmentContainer;
    protected override int ViewResourceLayout => Resource.Layout.EditConfigurationToGroupsFragment;
    protected override int? BackViewResourceId => Resource.Id.EditConfigurationToGroupsFragmentBack;
    protected override int DoneViewResourceId => Resource.Id.EditConfigurationToGroupsFragmentNext;

    internal bool IsBounceToSenderEnabled
    {
        get => _isBounceToSenderEnabled;
        set
        {
            _isBounceToSenderEnabled = value;
            RefreshState();
        }
    }

    internal ConfigurationActionsMode ActionsMode
    {
        get => _actionsMode;
        set
        {
            _actionsMode = value;
            RefreshState();
        }
    }

    internal int ToContactsCount
    {
        get => _toContactsCount;
        set
        {
            _toContactsCount = value;
            RefreshState();
        }
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Routes every change in the selected-groups count to RefreshState, so the error and
        // completeness follow the list.
        OnItemCountChange += OnGroupsCountChange;
    }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        View view = base.OnCreateView(inflater, container, savedInstanceState);

        instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationToGroupsFragmentInstructions);
        errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationToGroupsFragmentError);
        
        return view;
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        if (savedInstanceState is not null)
        {
            // The setters run RefreshState against views located in OnCreateView, so restoring
            // must wait until the view exists.
            IsBounceToSenderEnabled = savedInstanceState.GetBoolean(nameof(IsBounceToSenderEnabled));
            ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt(nameof(ActionsMode));
            ToContactsCount = savedInstanceState.GetInt(nameof(ToContactsCount));
        }
        else
        {
            IsBounceToSenderEnabled = false;
            ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
            ToContactsCount = 0;
        }

        // OnItemCountChange handles the logic for refreshing state,
        // but OnItemCountChange is only fired after a change in
        // data set.
        // 
        // Therefore, it must be explicitly refreshed at this point.
        RefreshState();
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        outState!.PutBoolean(nameof(IsBounceToSenderEnabled), IsBounceToSenderEnabled);
        outState!.PutInt(nameof(ActionsMode), (int)ActionsMode);
        // Saved so that a recreated fragment keeps its completeness without waiting for the host
        // to push the count again.
        outState!.PutInt(nameof(ToContactsCount), ToContactsCount);
    }

    protected override CheckableGroupsFragment OnCreateFragment() => base.OnCreateFragment();

    private void OnGroupsCountChange(int oldCount, int newCount)
    {
        RefreshState();
    }

    private void RefreshState()
    {
        RefreshInstructionsView();
        RefreshErrorView();

        // Example: bounce off, 0 contacts and 1 group selected makes the step complete; all three
        // empty makes it incomplete.
        IsComplete = IsBounceToSenderEnabled || ToContactsCount != 0 || ItemCount != 0;
    }

    /// <summary>
    /// Checks for messages only, then calls only, and otherwise uses the combined text, which also
    /// covers a mode with neither flag.
    /// </summary>
    private void RefreshInstructionsView()
    {
        ConfigurationActionsMode mode = ActionsMode;
        bool hasMessages = mode.HasFlag(ConfigurationActionsMode.Messages);
        bool hasCalls = mode.HasFlag(ConfigurationActionsMode.Calls);

        if (hasMessages && !hasCalls)
        {
            instructionsView!.SetText(Resource.String.ConfigurationToGroupsInstructionsMessagesOnly);
        }
        else if (!hasMessages && hasCalls)
        {
            instructionsView!.SetText(Resource.String.ConfigurationToGroupsInstructionsCallsOnly);
        }
        else
        {
            instructionsView!.SetText(Resource.String.ConfigurationToGroupsInstructionsMessagesAndCalls);
        }
    }

    private void RefreshErrorView()
    {

        // The error shows under the same condition that leaves IsComplete false, with text chosen
        // by the same mode rules as the instructions.
        if (!IsBounceToSenderEnabled && ToContactsCount == 0 && ItemCount == 0)
        {
            ConfigurationActionsMode mode = ActionsMode;
            bool hasMessages = mode.HasFlag(ConfigurationActionsMode.Messages);
            bool hasCalls = mode.HasFlag(ConfigurationActionsMode.Calls);

            if (hasMessages && !hasCalls)
            {
                errorView!.SetText(Resource.String.ConfigurationToGroupsEmptyErrorMessagesOnly);
            }
            else if(!hasMessages && hasCalls)
            {
                errorView!.SetText(Resource.String.ConfigurationToGroupsEmptyErrorCallsOnly);
            }
            else
            {
                errorView!.SetText(Resource.String.ConfigurationToGroupsEmptyErrorMessagesAndCalls);
            }

            errorView!.Visibility = ViewStates.Visible;
        }
        else
        {
            errorView!.Visibility = ViewStates.Gone;
        }
    }
}
