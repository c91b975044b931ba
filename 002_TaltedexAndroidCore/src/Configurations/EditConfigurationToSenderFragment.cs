/*
 * A wizard step with two radio options about whether replies go back to the sender. The step is
 * marked complete on creation and nothing here clears that. ActionsMode chooses the instructions
 * and both option labels for messages, calls, or both. Each radio change raises
 * OnIsPositiveSelectedChange with the current positive state. FetchResult and LoadResult read and
 * set that same choice.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Configurations;

internal class EditConfigurationToSenderFragment : EditConfigurationItemFragment
{
    internal delegate void IsPositiveSelectedChange(bool newValue);

    private ConfigurationActionsMode actionsMode;

    private TextView? instructionsView;
    private RadioButton? positiveView;
    private RadioButton? negativeView;

    protected override int ViewResourceLayout => Resource.Layout.EditConfigurationToSenderFragment;
    protected override int? BackViewResourceId => Resource.Id.EditConfigurationToSenderFragmentBack;
    protected override int DoneViewResourceId => Resource.Id.EditConfigurationToSenderFragmentNext;

    internal event IsPositiveSelectedChange? OnIsPositiveSelectedChange;

    /// <summary>
    /// True when the positive option is checked. It reads the view directly, so it needs
    /// OnCreateView to have run.
    /// </summary>
    internal bool IsBounceSelected => positiveView!.Checked;
    internal ConfigurationActionsMode ActionsMode
    {
        get => actionsMode;
        set
        {
            actionsMode = value;
            RefreshState();
        }
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Set once here; this class never sets it back to false.
        IsComplete = true;
    }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        View view = base.OnCreateView(inflater, container, savedInstanceState);

        instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationToSenderFragmentInstructions);
        positiveView = view.FindViewById<RadioButton>(Resource.Id.EditConfigurationToSenderFragmentPositive);
        negativeView = view.FindViewById<RadioButton>(Resource.Id.EditConfigurationToSenderFragmentNegative);
        
        return view;
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        if (savedInstanceState is not null)
        {
            // The setter relabels the instructions and both radios, which were found in
            // OnCreateView.
            ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt(nameof(ActionsMode));
        }
        else
        {
            ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
        }

        // Both radios share one handler, so a single switch can raise the event once for each
        // radio whose state changed.
        positiveView!.CheckedChange += OnCheckedChange;
        negativeView!.CheckedChange += OnCheckedChange;
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        outState!.PutInt(nameof(ActionsMode), (int)ActionsMode);
    }

    private void OnCheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        // The next button is complete once one option is checked.
        // Therefore no checks are needed inside the CheckedChange event.

        OnIsPositiveSelectedChange?.Invoke(IsBounceSelected);
    }

    /// <summary>
    /// Messages only and calls only get their own labels, while both flags or neither use the
    /// combined wording. Only text changes here, never which option is checked.
    /// </summary>
    private void RefreshState()
    {
        ConfigurationActionsMode mode = ActionsMode;
        bool hasMessages = mode.HasFlag(ConfigurationActionsMode.Messages);
        bool hasCalls = mode.HasFlag(ConfigurationActionsMode.Calls);

        if (hasMessages && !hasCalls)
        {
            instructionsView!.SetText(Resource.String.ConfigurationToSenderInstructionsMessagesOnly);

            positiveView!.SetText(Resource.String.ConfigurationToSenderPositiveMessagesOnly);
            negativeView!.SetText(Resource.String.ConfigurationToSenderNegativeMessagesOnly);
        }
        else if (!hasMessages && hasCalls)
        {
            instructionsView!.SetText(Resource.String.ConfigurationToSenderInstructionsCallsOnly);

            positiveView!.SetText(Resource.String.ConfigurationToSenderPositiveCallsOnly);
            negativeView!.SetText(Resource.String.ConfigurationToSenderNegativeCallsOnly);
        }
        else
        {
            instructionsView!.SetText(Resource.String.ConfigurationToSenderInstructionsMessagesAndCalls);

            positiveView!.SetText(Resource.String.ConfigurationToSenderPositiveMessagesAndCalls);
            negativeView!.SetText(Resource.String.ConfigurationToSenderNegativeMessagesAndCalls);
        }
    }

    internal bool FetchResult()
    {
        return IsBounceSelected;
    }

    /// <summary>
    /// Sets both radios so that exactly one is checked. After OnViewCreated this also fires
    /// OnIsPositiveSelectedChange through the radios' handlers.
    /// </summary>
    internal void LoadResult(bool result)
    {
        positiveView!.Checked = result;
        negativeView!.Checked = !result;
    }
}
