/*
 * Drives the screen where a configuration's people are picked from contacts, on top of the
 * contact-list editing inherited from the base fragment. The host sets four values: everyone mode,
 * which actions apply, and two counts of people chosen elsewhere. Each setter, and each change in
 * the number of listed contacts, runs RefreshState. That picks the instruction text, shows or
 * hides an error and sets IsComplete. The four values are written to the saved-state bundle and
 * read back when the view is recreated.
 */
using Taltedex.Android.Core.Contacts;
using Android.OS;
using Android.Views;
using Android.Widget;
using _Microsoft.Android.Resource.Designer;

namespace Taltedex.Android.Core.Configurations;

internal class EditConfigurationFromContactsFragment : EditConfigurationContactsFragment
{
    protected override int FragmentContainerId => Resource.Id.EditConfigurationFromContactsFragmentContainer;
    protected override int ViewResourceLayout => Resource.Layout.EditConfigurationFromContactsFragment;
    protected override int? BackViewResourceId => Resource.Id.EditConfigurationFromContactsFragmentBack;
    protected override int DoneViewResourceId => Resource.Id.EditConfigurationFromContactsFragmentNext;

    private TextView instructionsView;
    private TextView errorView;
    
    /// <summary>
    /// Each setter below stores its value and then runs RefreshState, so the text, the error and
    /// IsComplete follow every change at once. RefreshState writes to both text views, so these
    /// setters depend on OnCreateView having run first.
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
    /// Starts with both flags set, which selects the messages-and-calls strings until the host
    /// narrows it.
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
    
    private int _fromGroupsCount;
    internal int FromGroupsCount
    {
        get => _fromGroupsCount;
        set
        {
            _fromGroupsCount = value;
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
        // The base raises this event when the number of listed contacts changes. For example,
        // going from 1 to 0 with everything else off brings the error back and clears IsComplete.
        OnItemCountChange += OnContactsCountChange;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View view = base.OnCreateView(inflater, container, savedInstanceState)!;
        instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationFromContactsFragmentInstructions)!;
        errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationFromContactsFragmentError)!;
        return view;
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);
        // After a restore, the four values come back from the bundle. Otherwise they keep what the
        // host set, starting at defaults: everyone mode off, both messages and calls, and zero
        // counts.
        if (savedInstanceState != null)
        {
            // Each assignment goes through its setter, so a restore refreshes the screen four
            // times with partly restored values before the final refresh.
            IsEveryoneModeEnabled = savedInstanceState.GetBoolean("IsEveryoneModeEnabled");
            ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt("ActionsMode");
            FromGroupsCount = savedInstanceState.GetInt("FromGroupsCount");
            ContactMatchesCount = savedInstanceState.GetInt("ContactMatchesCount");
        }
        // Needed for the path without saved state, where no setter has run since the views were
        // found.
        RefreshState();
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        // The keys must match those read in OnViewCreated. ActionsMode is stored as its integer
        // value and cast back on restore.
        outState.PutBoolean("IsEveryoneModeEnabled", IsEveryoneModeEnabled);
        outState.PutInt("ActionsMode", (int)ActionsMode);
        outState.PutInt("FromGroupsCount", FromGroupsCount);
        outState.PutInt("ContactMatchesCount", ContactMatchesCount);
    }
    
    private void OnContactsCountChange(int oldCount, int newCount)
    {
        RefreshState();
    }
    
    private void RefreshState()
    {
        RefreshInstructionsView();
        RefreshErrorView();
        // Complete when any source supplies people. For example, everyone mode off, 0 groups, 2
        // contact matches and 0 listed items gives true.
        IsComplete = IsEveryoneModeEnabled || FromGroupsCount != 0 || ContactMatchesCount != 0 || ItemCount != 0;
    }
    
    private void RefreshInstructionsView()
    {
        ConfigurationActionsMode actionModes = ActionsMode;
        bool hasMessagesActions = actionModes.HasFlag(ConfigurationActionsMode.Messages);
        bool hasCallActions = actionModes.HasFlag(ConfigurationActionsMode.Calls);
        // Only a single flag picks a narrower string. With neither flag set, both tests fail and
        // the messages-and-calls string is used, the same as with both flags.
        if (hasMessagesActions && !hasCallActions)
        {
            if (IsEveryoneModeEnabled)
            {
                instructionsView.SetText(Resource.String.ConfigurationFromContactsInstructionsEveyoneMessagesOnly);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationFromContactsInstructionsSomeMessagesOnly);
            }
        }
        else if (!hasMessagesActions && hasCallActions)
        {
            if (IsEveryoneModeEnabled)
            {
                instructionsView.SetText(Resource.String.ConfigurationFromContactsInstructionsEveyoneCallsOnly);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationFromContactsInstructionsSomeCallsOnly);
            }
        }
        else
        {
            if (IsEveryoneModeEnabled)
            {
                instructionsView.SetText(Resource.String.ConfigurationFromContactsInstructionsEveyoneMessagesAndCalls);
            }
            else
            {
                instructionsView.SetText(Resource.String.ConfigurationFromContactsInstructionsSomeMessagesAndCalls);
            }
        }
    }
    
    private void RefreshErrorView()
    {
        // This test is the exact negation of the IsComplete expression, so the error is visible
        // exactly when the step is incomplete.
        if (!IsEveryoneModeEnabled && FromGroupsCount == 0 && ContactMatchesCount == 0 && ItemCount == 0)
        {
            ConfigurationActionsMode actionModes = ActionsMode;
            bool hasMessagesActions = actionModes.HasFlag(ConfigurationActionsMode.Messages);
            bool hasCallActions = actionModes.HasFlag(ConfigurationActionsMode.Calls);
            
            if (hasMessagesActions && !hasCallActions)
            {
                errorView.SetText(Resource.String.ConfigurationFromContactsEmptyErrorMessagesOnly);
            }
            else if (!hasMessagesActions && hasCallActions)
            {
                errorView.SetText(Resource.String.ConfigurationFromContactsEmptyErrorCallsOnly);
            }
            else
            {
                errorView.SetText(Resource.String.ConfigurationFromContactsEmptyErrorMessagesAndCalls);
            }
            
            errorView.Visibility = ViewStates.Visible;
        }
        else
        {
            errorView.Visibility = ViewStates.Gone;
        }
    }
}
