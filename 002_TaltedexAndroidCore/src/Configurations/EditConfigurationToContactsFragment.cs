/*
 * A recipient-contacts wizard step built on a contacts-list base. Its completeness depends on two
 * values set from outside, whether replying to the sender is on and how many groups a sibling step
 * chose, plus its own item count. Each of these setters, and each item-count change, reruns
 * RefreshState. RefreshState rewrites the instructions and error text for the current actions mode
 * and recomputes IsComplete. The three outside values are carried through saved instance state.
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
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace Taltedex.Android.Core.Configurations;

internal class EditConfigurationToContactsFragment : EditConfigurationContactsFragment
{
    private bool _isBounceToSenderEnabled;
    private ConfigurationActionsMode actionsMode;
    /// <summary>
    /// Number of groups chosen in the groups step. When it is non-zero, this step is complete even
    /// with no contacts.
    /// </summary>
    private int _toGroupsCount;

    private TextView? instructionsView;
    private TextView? errorView;

    protected override int FragmentContainerId => Resource.Id.EditConfigurationToContactsFragmentContainer;
    protected override int ViewResourceLayout => Resource.Layout.EditConfigurationToContactsFragment;

    protected override int? BackViewResourceId => Resource.Id.EditConfigurationToContactsFragmentBack;
    protected override int DoneViewResourceId => Resource.Id.EditConfigurationToContactsFragmentNext;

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
        get => actionsMode;
        set
        {
            actionsMode = value;
            RefreshState();
        }
    }

    internal int ToGroupsCount
    {
        get => _toGroupsCount;
        set
        {
            _toGroupsCount = value;
            RefreshState();
        }
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // Ties list-size changes from the base class to RefreshState, so adding or removing a
        // contact updates the error view and IsComplete.
        OnItemCountChange += OnContactsCountChange;
    }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        View view = base.OnCreateView(inflater, container, savedInstanceState);

        instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationToContactsFragmentInstructions);
        errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationToContactsFragmentError);

        return view;
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        if (savedInstanceState is not null)
        {
            // Each setter calls RefreshState, which needs the views found in OnCreateView, so
            // these assignments cannot run any earlier in the lifecycle.
            IsBounceToSenderEnabled = savedInstanceState.GetBoolean(nameof(IsBounceToSenderEnabled));
            ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt(nameof(ActionsMode));
            ToGroupsCount = savedInstanceState.GetInt(nameof(ToGroupsCount));
        }
        else
        {
            IsBounceToSenderEnabled = false;
            ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
            ToGroupsCount = 0;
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
        // ActionsMode is a flags enum, so it is stored as its int value and cast back on restore.
        outState!.PutInt(nameof(ActionsMode), (int)ActionsMode);
        outState!.PutInt(nameof(ToGroupsCount), ToGroupsCount);
    }

    protected override EditContactsFragment OnCreateFragment() => base.OnCreateFragment();


    private void OnContactsCountChange(int oldCount, int newCount)
    {
        RefreshState();
    }

    private void RefreshState()
    {
        RefreshInstructionsView();
        RefreshErrorView();

        // Any single route to a recipient is enough. For example, bounce off with 0 groups and 0
        // contacts is incomplete, while bounce off with 2 groups and 0 contacts is complete.
        IsComplete = IsBounceToSenderEnabled || ToGroupsCount != 0 || ItemCount != 0;
    }

    /// <summary>
    /// Messages only and calls only get their own text. Both flags, and also neither flag, fall
    /// through to the combined messages-and-calls text.
    /// </summary>
    private void RefreshInstructionsView()
    {
        ConfigurationActionsMode mode = ActionsMode;
        bool hasMessages = mode.HasFlag(ConfigurationActionsMode.Messages);
        bool hasCalls = mode.HasFlag(ConfigurationActionsMode.Calls);

        if (hasMessages && !hasCalls)
        {
            instructionsView!.SetText(Resource.String.ConfigurationToContactsInstructionsMessagesOnly);
        }
        else if (!hasMessages && hasCalls)
        {
            instructionsView!.SetText(Resource.String.ConfigurationToContactsInstructionsCallsOnly);
        }
        else
        {
            instructionsView!.SetText(Resource.String.ConfigurationToContactsInstructionsMessagesAndCalls);
        }
    }

    private void RefreshErrorView()
    {

        // This is the same condition that makes IsComplete false, so the error is visible exactly
        // while the step is incomplete. The message wording follows the same three-way choice as
        // the instructions.
        if (!IsBounceToSenderEnabled && ToGroupsCount == 0 && ItemCount == 0)
        {
            ConfigurationActionsMode mode = ActionsMode;
            bool hasMessages = mode.HasFlag(ConfigurationActionsMode.Messages);
            bool hasCalls = mode.HasFlag(ConfigurationActionsMode.Calls);

            if (hasMessages && !hasCalls)
            {
                errorView!.SetText(Resource.String.ConfigurationToContactsEmptyErrorMessagesOnly);
            }
            else if (!hasMessages && hasCalls)
            {
                errorView!.SetText(Resource.String.ConfigurationToContactsEmptyErrorCallsOnly);
            }
            else
            {
                errorView!.SetText(Resource.String.ConfigurationToContactsEmptyErrorMessagesAndCalls);
            }

            errorView!.Visibility = ViewStates.Visible;
        }
        else
        {
            errorView!.Visibility = ViewStates.Gone;
        }
    }
}
