/*
 * A wizard step that lets the user choose between dynamic content and a fixed static message, and
 * tracks whether the step is complete. ActionsMode drives the rest. Setting it switches the
 * instructions text and the container's visibility, then recomputes IsComplete and the error view.
 * Radio changes and text edits both recompute IsComplete and raise events that carry the new
 * choice or text, so the host sees edits as they happen. FetchResult and LoadResult move the
 * message out and in, and a null or blank value stands for the dynamic choice.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Storage;
using Java.Lang;
using System;
using System.Text.Json;

namespace Taltedex.Android.Core.Configurations;

internal class EditConfigurationStaticContentFragment : EditConfigurationItemFragment, ITextWatcher
{
    internal delegate void IsStaticSelectedChange(bool newValue);
    internal delegate void StaticContentChange(string content);

    private TextView? instructionsView;
    private TextView? errorView;
    private View? containerView;
    private RadioButton? dynamicRadio;
    private RadioButton? staticRadio;
    private EditText? staticMessageView;

    private ConfigurationActionsMode actionsMode;

    protected override int ViewResourceLayout => Resource.Layout.EditConfigurationStaticContentFragment;
    protected override int? BackViewResourceId => Resource.Id.EditConfigurationStaticContentFragmentBack;
    protected override int DoneViewResourceId => Resource.Id.EditConfigurationStaticContentFragmentNext;

    internal event IsStaticSelectedChange? OnIsStaticSelectedChange;
    internal event StaticContentChange? OnStaticContentChange;

    internal bool IsStaticSelected => staticRadio!.Checked;
    internal ConfigurationActionsMode ActionsMode
    {
        get => actionsMode;
        set
        {
            actionsMode = value;
            RefreshState();
        }
    }

    /// <summary>
    /// The step applies only when messages are among the actions. With calls alone it is disabled,
    /// RefreshIsComplete treats it as complete, and the container is hidden.
    /// </summary>
    internal override bool IsEnabled => ActionsMode.HasFlag(ConfigurationActionsMode.Messages);

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Starts complete, so the step does not block before its views exist. The real value is
        // computed once ActionsMode is assigned in OnViewCreated.
        IsComplete = true;

        // Keeps the error view in step with every later IsComplete change, including those made by
        // RefreshIsComplete.
        OnIsCompleteChange += OnStaticContentIsCompleteChange;
    }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        View view = base.OnCreateView(inflater, container, savedInstanceState);

        instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationStaticContentFragmentInstructions);
        errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationStaticContentFragmentError);
        containerView = view.FindViewById<View>(Resource.Id.EditConfigurationStaticContentFragmentContainer);
        dynamicRadio = view.FindViewById<RadioButton>(Resource.Id.EditConfigurationStaticContentFragmentDynamic);
        staticRadio = view.FindViewById<RadioButton>(Resource.Id.EditConfigurationStaticContentFragmentStatic);
        staticMessageView = view.FindViewById<EditText>(Resource.Id.EditConfigurationStaticContentFragmentMessage);

        return view;
    }


    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        if (savedInstanceState is not null)
        {
            // The ActionsMode setter calls RefreshState, which dereferences views found in
            // OnCreateView, so the mode can only be assigned from this point on.
            ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt(nameof(ActionsMode));
        }
        else
        {
            // With no saved state the step assumes both messages and calls, which enables it.
            ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
        }

        dynamicRadio!.CheckedChange += OnCheckedChange;
        staticRadio!.CheckedChange += OnCheckedChange;

        staticMessageView!.AddTextChangedListener(this);

        RefreshErrorViewVisibility();
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        outState!.PutInt(nameof(ActionsMode), (int)ActionsMode);
    }


    private void OnCheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        // The message box can be edited only while the static option is checked, but its text is
        // kept when dynamic is chosen.
        staticMessageView!.Enabled = staticRadio!.Checked;

        RefreshIsComplete();
        
        OnIsStaticSelectedChange?.Invoke(IsStaticSelected);
    }

    public void AfterTextChanged(IEditable? s)
    {
        RefreshIsComplete();

        // Raised on every edit, after IsComplete is recomputed, so listeners see a completeness
        // value that matches the new text.
        OnStaticContentChange?.Invoke(staticMessageView!.Text!);
    }
    public void BeforeTextChanged(ICharSequence? s, int start, int count, int after) { }
    public void OnTextChanged(ICharSequence? s, int start, int before, int count) { }


    private void OnStaticContentIsCompleteChange(bool oldValue, bool newValue)
    {
        RefreshErrorViewVisibility();
    }

    private void RefreshState()
    {
        if (IsEnabled)
        {
            instructionsView!.SetText(Resource.String.ConfigurationStaticContentEnabledInstructions);
            containerView!.Visibility = ViewStates.Visible;
        }
        else
        {
            instructionsView!.SetText(Resource.String.ConfigurationStaticContentDisabledInstructions);
            containerView!.Visibility = ViewStates.Gone;
        }

        RefreshIsComplete();
        RefreshErrorViewVisibility();
    }

    private void RefreshErrorViewVisibility()
    {
        // The error shows exactly when the step is incomplete.
        bool visible = !IsComplete;
        errorView!.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
    }

    private void RefreshIsComplete()
    {
        string? content = staticMessageView!.Text;

        // Worked cases: with the step enabled, static checked and the text "   ", this gives
        // false; with dynamic checked it gives true whatever the text; with the step disabled it
        // gives true.
        IsComplete = !IsEnabled || !string.IsNullOrWhiteSpace(content) || dynamicRadio!.Checked;
    }

    /// <summary>
    /// Returns the typed text only when static is chosen, even if that text is blank. Null means
    /// the dynamic option.
    /// </summary>
    internal string? FetchResult()
    {
        if (IsStaticSelected)
            return staticMessageView!.Text;

        return null;
    }

    /// <summary>
    /// A null or blank value loads as dynamic. If this runs after OnViewCreated, setting the text
    /// and the radios fires the listeners registered there, so the host also receives the loaded
    /// values as change events.
    /// </summary>
    internal void LoadResult(string? result)
    {
        if (!string.IsNullOrWhiteSpace(result))
        {
            staticMessageView!.Text = result;

            staticRadio!.Checked = true;
            dynamicRadio!.Checked = false;
        }
        else
        {
            dynamicRadio!.Checked = true;
            staticRadio!.Checked = false;
        }

        RefreshIsComplete();
    }
}
