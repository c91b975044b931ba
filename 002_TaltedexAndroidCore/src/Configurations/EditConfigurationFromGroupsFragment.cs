/*
 * Drives the screen where a configuration's people are picked from groups, using the group-list
 * editing inherited from EditConfigurationGroupsFragment. The host sets everyone mode, the action
 * flags, and counts of people chosen from contacts and from contact matches. Each setter, and each
 * change in the number of listed groups, goes through RefreshState. That chooses the instruction
 * and error texts, and it sets IsComplete when any source supplies people. The four values travel
 * through the saved-state bundle and are restored once the view exists.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.Groups;
using Taltedex.Android.Core.Storage;
using Android.Widget;
using _Microsoft.Android.Resource.Designer;

namespace Taltedex.Android.Core.Configurations;

internal class EditConfigurationFromGroupsFragment : EditConfigurationGroupsFragment
{
    private TextView instructionsView;
    private TextView errorView;
    
    protected override int FragmentContainerId => Resource.Id.EditConfigurationFromGroupsFragmentContainer;
    protected override int ViewResourceLayout => Resource.Layout.EditConfigurationFromGroupsFragment;
    protected override int? BackViewResourceId => Resource.Id.EditConfigurationFromGroupsFragmentBack;
    protected override int DoneViewResourceId => Resource.Id.EditConfigurationFromGroupsFragmentNext;

    /// <summary>
    /// Every setter stores its value and calls RefreshState. Because of the view check there, the
    /// host may set these before the views are found and only IsComplete is updated.
    /// </summary>
    private bool _isEveryoneModeEnabled;
    internal bool IsEveryoneModeEnabled
    {
        get => _isEveryoneModeEnabled;
        set
        {
            _isEveryoneModeEnabled = value;
            RefreshState();
        }
    }

    /// <summary>
    /// The default has both flags set, so the messages-and-calls strings are used until the host
    /// sets a narrower mode.
    /// </summary>
    private ConfigurationActionsMode _actionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
    internal ConfigurationActionsMode ActionsMode
    {
        get => _actionsMode;
        set
        {
            _actionsMode = value;
            RefreshState();
        }
    }

    private int _fromContactsCount;
    internal int FromContactsCount
    {
        get => _fromContactsCount;
        set
        {
            _fromContactsCount = value;
            RefreshState();
        }
    }

    private int _contactMatchesCount;
    internal int ContactMatchesCount
    {
        get => _contactMatchesCount;
        set
        {
            _contactMatchesCount = value;
            RefreshState();
        }
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The base raises this event when the number of listed groups changes, so adding or
        // removing a group updates the error and completion.
        OnItemCountChange += OnGroupsCountChange;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View view = base.OnCreateView(inflater, container, savedInstanceState)!;
        instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationFromGroupsFragmentInstructions)!;
        errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationFromGroupsFragmentError)!;
        return view;
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);
        // The values are restored from the bundle after a configuration change. Otherwise they
        // keep what the host set, starting at defaults: everyone mode off, both messages and
        // calls, and zero counts.
        if (savedInstanceState != null)
        {
            // Each setter triggers a refresh, so restoring runs RefreshState four times before the
            // final call below.
            IsEveryoneModeEnabled = savedInstanceState.GetBoolean("IsEveryoneModeEnabled");
            ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt("ActionsMode");
            FromContactsCount = savedInstanceState.GetInt("FromContactsCount");
            ContactMatchesCount = savedInstanceState.GetInt("ContactMatchesCount");
        }
        // Makes sure the text views show the current values even when there was no saved state,
        // since any earlier setter calls skipped the views.
        RefreshState();
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        // The keys here must stay identical to those read in OnViewCreated. ActionsMode is saved
        // as an int and cast back to the flags type.
        outState.PutBoolean("IsEveryoneModeEnabled", IsEveryoneModeEnabled);
        outState.PutInt("ActionsMode", (int)ActionsMode);
        outState.PutInt("FromContactsCount", FromContactsCount);
        outState.PutInt("ContactMatchesCount", ContactMatchesCount);
    }

    private void OnGroupsCountChange(int oldCount, int newCount)
    {
        RefreshState();
    }

    private void RefreshState()
    {
        // Both views are set in OnCreateView. Before that, only the completion flag can be
        // computed.
        if (instructionsView != null && errorView != null)
        {
            RefreshInstructionsView();
            RefreshErrorView();
        }
        // For example, everyone mode off, FromContactsCount 0, ContactMatchesCount 0 and one
        // listed group gives true.
        IsComplete = IsEveryoneModeEnabled || FromContactsCount != 0 || ContactMatchesCount != 0 || ItemCount != 0;
    }
    
    private void RefreshInstructionsView()
    {
        ConfigurationActionsMode actionModes = ActionsMode;
        bool hasMessagesActions = actionModes.HasFlag(ConfigurationActionsMode.Messages);
        bool hasCallActions = actionModes.HasFlag(ConfigurationActionsMode.Calls);
        // Exactly one flag selects a single-action string. Both flags, or neither, fall through to
        // the messages-and-calls string.
        if (hasMessagesActions && !hasCallActions)
        {
            if (IsEveryoneModeEnabled)
            {
                instructionsView.SetText(Resource.String.ConfigurationFromGroupsInstructionsEveyoneMessagesOnly);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationFromGroupsInstructionsSomeMessagesOnly);
            }
        }
        else if (!hasMessagesActions && hasCallActions)
        {
            if (IsEveryoneModeEnabled)
            {
                instructionsView.SetText(Resource.String.ConfigurationFromGroupsInstructionsEveyoneCallsOnly);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationFromGroupsInstructionsSomeCallsOnly);
            }
        }
        else
        {
            if (IsEveryoneModeEnabled)
            {
                instructionsView.SetText(Resource.String.ConfigurationFromGroupsInstructionsEveyoneMessagesAndCalls);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationFromGroupsInstructionsSomeMessagesAndCalls);
            }
        }
    }
    
    private void RefreshErrorView()
    {
        // This is the negation of the IsComplete expression, so the error shows exactly when the
        // step cannot complete.
        if (!IsEveryoneModeEnabled && FromContactsCount == 0 && ContactMatchesCount == 0 && ItemCount == 0)
        {
            ConfigurationActionsMode actionModes = ActionsMode;
            bool hasMessagesActions = actionModes.HasFlag(ConfigurationActionsMode.Messages);
            bool hasCallActions = actionModes.HasFlag(ConfigurationActionsMode.Calls);
            
            if (hasMessagesActions && !hasCallActions)
            {
                errorView.SetText(Resource.String.ConfigurationFromGroupsEmptyErrorMessagesOnly);
            }
            else if (!hasMessagesActions && hasCallActions)
            {
                errorView.SetText(Resource.String.ConfigurationFromGroupsEmptyErrorCallsOnly);
            }
            else
            {
                errorView.SetText(Resource.String.ConfigurationFromGroupsEmptyErrorMessagesAndCalls);
            }
            
            errorView.Visibility = ViewStates.Visible;
        }
        else
        {
            errorView.Visibility = ViewStates.Gone;
        }
    }
}
