using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;
using System;
using Taltedex.Android.Core.Storage;
using AlertDialog = Android.App.AlertDialog;

namespace Taltedex.Android.Core.ContactMatches;

/// <summary>
/// Dialog allowing to create or edit a contact match
/// </summary>
class EditContactMatchDialog : AppCompatDialogFragment
{
    /// <summary>
    /// Text entry view for the match string
    /// </summary>
    EditText? matchView;

    /// <summary>
    /// Checkbox for if the match string should appear at the start of a caller name
    /// </summary>
    CheckBox? startCheckbox;

    /// <summary>
    /// Checkbox for if the match string should appear in the middle of a caller name
    /// </summary>
    CheckBox? middleCheckbox;

    /// <summary>
    /// Checkbox for if the match string should appear at the end of a caller name
    /// </summary>
    CheckBox? endCheckbox;

    /// <summary>
    /// <see cref="Button"/> for when the user wants to submit the created or edited match
    /// </summary>
    Button? PositiveButton { get => ((AlertDialog)Dialog).GetButton((int)DialogButtonType.Positive); }

    /// <summary>
    /// String representing the contact match to be recorded
    /// </summary>
    string? match;

    /// <summary>
    /// The caller name positions the <see cref="match"/> should appear in
    /// </summary>
    Storage.ContactMatch.Positions positions;

    /// <summary>
    /// Raised only from the OK button, with the match text and at least one position flag; the
    /// enabled state of that button is what guarantees both.
    /// </summary>
    internal delegate void EditContactMatchComplete(string match, Storage.ContactMatch.Positions positions);
    internal delegate void EditContactMatchCancel();
    internal event EditContactMatchComplete? OnEditContactMatchComplete;
    internal event EditContactMatchCancel? OnEditContactMatchCancel;

    /// <summary>
    /// Create a new <see cref="EditContactMatchDialog"/>
    /// </summary>
    public EditContactMatchDialog() : base()
    {
        // New matches default to start and end checked with middle clear, so a fresh dialog
        // already has a position set and only needs match text.
        positions = Storage.ContactMatch.Positions.Start | Storage.ContactMatch.Positions.End;
    }

    /// <summary>
    /// Create a new <see cref="EditContactMatchDialog"/>
    /// </summary>
    /// <param name="match"><see cref="string"/> representing the match to be displayed</param>
    /// <param name="positions">The initial caller name positions to be displayed</param>
    internal EditContactMatchDialog(string match, Storage.ContactMatch.Positions positions) : this()
    {
        // The match and positions passed in here are lost when the fragment is recreated, so they
        // are also saved in OnSaveInstanceState and read back on restore.
        this.match = match;
        this.positions = positions;
    }

    /// <summary>
    /// Create the dialog content
    /// </summary>
    /// <param name="savedInstanceState">Bundled state of instance</param>
    public override Dialog OnCreateDialog(Bundle? savedInstanceState)
    {
        AlertDialog.Builder builder = new AlertDialog.Builder(Activity!);
        View layout = Activity!.LayoutInflater.Inflate(Resource.Layout.EditContactMatchDialog, null);

        matchView = layout.FindViewById<EditText>(Resource.Id.EditContactMatchDialogMatchText)!;
        startCheckbox = layout.FindViewById<CheckBox>(Resource.Id.EditContactMatchDialogStart)!;
        middleCheckbox = layout.FindViewById<CheckBox>(Resource.Id.EditContactMatchDialogMiddle)!;
        endCheckbox = layout.FindViewById<CheckBox>(Resource.Id.EditContactMatchDialogEnd)!;

        // Saved values replace the ones from the constructor, so edits made before a rotation
        // survive it.
        if (savedInstanceState != null)
        {
            RestoreInstanceState(savedInstanceState);
        }

        // The views are filled before the listeners below are attached, so setting their text and
        // checked state here does not feed back into match or positions.
        PopulateViews();

        // The text watcher is attached after the first layout pass, so any text the system
        // restores into the view does not trigger it.
        Miscellaneous.AddOnGlobalLayout(matchView, delegate
        {
            matchView.AddTextChangedListener(new MatchTextWatcher(this));
        });

        // The checkbox handlers are attached late for the same reason as the text watcher, so
        // restored checked states do not toggle flags a second time.
        Miscellaneous.AddOnGlobalLayout(startCheckbox, delegate
        {
            startCheckbox.CheckedChange += OnPositionCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(middleCheckbox, delegate
        {
            middleCheckbox.CheckedChange += OnPositionCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(endCheckbox, delegate
        {
            endCheckbox.CheckedChange += OnPositionCheckedChange;
        });

        builder.SetView(layout);
        builder.SetPositiveButton(Resource.String.Ok, OnOkClick);
        builder.SetNegativeButton(Resource.String.Cancel, OnCancelClick);

        // The positive button exists only once the dialog is shown, so its first enabled check
        // waits for ShowEvent; reading it earlier through PositiveButton would fail.
        AlertDialog dialog = builder.Create();
        dialog.ShowEvent += delegate
        {
            RefreshViewsOnMatchText();
        };

        return dialog;
    }

	/// <summary>
	/// Override to persist relevant instance state
	/// </summary>
	/// <param name="outState"><see cref="Bundle"/> containing saved state</param>
	public override void OnSaveInstanceState(Bundle outState)
	{
		base.OnSaveInstanceState(outState);

		// Keys must match those in RestoreInstanceState; match may be null when a new match has no
		// text yet.
		outState.PutString("match", match);
        outState.PutInt("positions", (int)positions);
	}

	/// <summary>
	/// Restore instance state after recreation
	/// </summary>
	/// <param name="bundle"><see cref="Bundle"/> containing saved state</param>
	void RestoreInstanceState(Bundle bundle)
	{
		match = bundle.GetString("match");
        // The flags are stored as their int value, so a missing key gives 0, meaning no positions,
        // and the OK button stays disabled.
        positions = (Storage.ContactMatch.Positions)bundle.GetInt("positions");
	}

    /// <summary>
    /// Update view values from current values
    /// </summary>
    void PopulateViews()
    {
        matchView!.Text = match;
        startCheckbox!.Checked = positions.HasFlag(Storage.ContactMatch.Positions.Start);
        middleCheckbox!.Checked = positions.HasFlag(Storage.ContactMatch.Positions.Middle);
        endCheckbox!.Checked = positions.HasFlag(Storage.ContactMatch.Positions.End);
    }

    /// <summary>
    /// OK is enabled only when the match text is non-empty and at least one position flag is set;
    /// for example, "Dr" with no boxes checked keeps it disabled.
    /// </summary>
    void RefreshPositiveButtonEnabled()
    {
        bool matchPresent = !string.IsNullOrEmpty(match);
        bool positionsSet = positions != 0;
        PositiveButton!.Enabled = matchPresent && positionsSet;
    }

    /// <summary>
    /// Refresh view states that depend on what the match string is
    /// </summary>
    void RefreshViewsOnMatchText()
    {
        RefreshPositiveButtonEnabled();
    }

    /// <summary>
    /// Handle position check change
    /// </summary>
    /// <param name="sender"><see cref="object"/> that this was called from</param>
    /// <param name="e"><see cref="CompoundButton.CheckedChangeEventArgs"/>for the event</param>
    void OnPositionCheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
    {
        // Only the three position checkboxes are wired to this handler; any other sender reaching
        // it is a wiring error and throws below.
        CheckBox checkBox = (CheckBox)sender!;
        bool isChecked = checkBox.Checked;

        Storage.ContactMatch.Positions flag;

        if (checkBox == startCheckbox)
		{
            flag = Storage.ContactMatch.Positions.Start;
		}
        else if (checkBox == middleCheckbox)
		{
            flag = Storage.ContactMatch.Positions.Middle;
		}
        else if (checkBox == endCheckbox)
		{
            flag = Storage.ContactMatch.Positions.End;
		}
        else
		{
            throw new InvalidOperationException("Checkbox is not mapped to a substring position");
		}

        // Each checkbox toggles only its own bit, so the other positions stay as they were;
        // unchecking Start on Start|End leaves End.
        if (isChecked)
		{
            positions |= flag;
		}
        else
		{
            positions &= ~flag;
		}

        RefreshPositiveButtonEnabled();
    }

    /// <summary>
    /// Handle ok click
    /// </summary>
    /// <param name="sender"><see cref="object"/> that this was called from</param>
    /// <param name="e"><see cref="DialogClickEventArgs"/> for the event</param>
    void OnOkClick(object? sender, DialogClickEventArgs e)
	{
        // The null-forgiving operator relies on OK being enabled only when the match text is
        // non-empty.
        OnEditContactMatchComplete?.Invoke(match!, positions);
    }

    /// <summary>
    /// Handle cancel click
    /// </summary>
    /// <param name="sender"><see cref="object"/> that this was called from</param>
    /// <param name="e"><see cref="DialogClickEventArgs"/> for the event</param>
    void OnCancelClick(object? sender, DialogClickEventArgs e)
    {
        OnEditContactMatchCancel?.Invoke();
    }

    /// <summary>
    /// <see cref="Java.Lang.Object"/> to watch text data
    /// </summary>
    class MatchTextWatcher : Java.Lang.Object, ITextWatcher
    {
        /// <summary>
        /// <see cref="EditContactMatchDialog"/> this was created in
        /// </summary>
        private EditContactMatchDialog super;

        /// <summary>
        /// Create a <see cref="MatchTextWatcher"/>
        /// </summary>
        /// <param name="super"><see cref="EditContactMatchDialog"/> this was created in</param>
        internal MatchTextWatcher(EditContactMatchDialog super) : base()
        {
            this.super = super;
        }

        /// <summary>
        /// Handle the text changed event, after the text has changed
        /// </summary>
        /// <param name="s"><see cref="IEditable"/> containing the new text</param>
        public void AfterTextChanged(IEditable? s)
        {
            // The dialog field is refreshed from the view on every edit, so OK, save-state and the
            // enabled check all see the current text.
            super.match = super.matchView!.Text;
            super.RefreshViewsOnMatchText();
        }

        /// <summary>
        /// Handle the text changed event, before the text has changed
        /// </summary>
        /// <param name="s"><see cref="Java.Lang.ICharSequence"/> containing the old text</param>
        /// <param name="start">The start index</param>
        /// <param name="count">The number of characters about to be replaced</param>
        /// <param name="after">The number of characters replacing them</param>
        public void BeforeTextChanged(Java.Lang.ICharSequence? s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Handle the text changed event, while the text is changing
        /// </summary>
        /// <param name="s"><see cref="Java.Lang.ICharSequence"/> containing the new text</param>
        /// <param name="start">The start index</param>
        /// <param name="before">The number of characters that were replaced</param>
        /// <param name="count">The number of affected characters</param>
        public void OnTextChanged(Java.Lang.ICharSequence? s, int start, int before, int count)
        {
        }
    }
}
