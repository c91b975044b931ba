/*
 * Shows a dialog for editing one substring rule: the find text, a regex flag, start/middle/end
 * positions, a require-exist or require-absent mode and an optional replacement. The edit state
 * lives in the fields find, isRegex, positions, mode and replace. PopulateViews copies it into the
 * views, and the listeners registered through Miscellaneous.AddOnGlobalLayout write user changes
 * back and call the refresh methods. Those methods enable, disable and check views and decide
 * whether OK is allowed. The state is saved to and restored from the instance bundle so it
 * survives recreation. OK raises OnEditSubstringComplete with the fields; Cancel raises
 * OnEditSubstringCancel.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.Core.Content;

using Taltedex.Android.Core.Storage;

using Java.Lang;
using static Android.Widget.CompoundButton;
using AlertDialog = Android.App.AlertDialog;

namespace Taltedex.Android.Core.Substrings;

internal class EditSubstringDialog : AppCompatDialogFragment
{
    /// <summary>
    /// View references are assigned in OnCreateDialog and are null before it runs, hence the ! on
    /// every use.
    /// </summary>
    private EditText? findView;
    private CheckBox? isRegexCheckbox;
    private CheckBox? startCheckbox;
    private CheckBox? middleCheckbox;
    private CheckBox? endCheckbox;
    private CheckBox? requireExistCheckbox;
    private CheckBox? requireAbsentCheckbox;
    private CheckBox? replaceCheckbox;
    private EditText? replaceView;
    /// <summary>
    /// This is the find box's own text color, captured on first creation so RefreshFindViewColors
    /// can restore it when regex is off. It is kept in the bundle because after recreation it is
    /// read from there, not from the view.
    /// </summary>
    private int defaultFindTextColor;
    private string find;
    private bool isRegex;
    private Storage.Substring.Positions positions;
    private Storage.Substring.Mode mode;
    /// <summary>
    /// Null means no replacement and the replace checkbox is off. An empty string means replace is
    /// on with no text yet, which still counts as complete for OK.
    /// </summary>
    private string? replace;

    /// <summary>
    /// Valid only once the dialog exists, since Dialog is cast to AlertDialog and asked for its
    /// button; that is why the refreshes run from ShowEvent.
    /// </summary>
    private Button PositiveButton => ((AlertDialog)Dialog!).GetButton((int)DialogButtonType.Positive);

    internal event EditSubstringComplete? OnEditSubstringComplete;
    internal event EditSubstringCancel? OnEditSubstringCancel;
    internal delegate void EditSubstringComplete(string find, bool isRegex, Storage.Substring.Positions positions, Storage.Substring.Mode mode, string? replace);
    internal delegate void EditSubstringCancel();

    /// <summary>
    /// Used for a new substring, and it is the constructor the fragment framework needs for
    /// recreation. Positions default to Start and End as in Substring, mode stays at its zero value
    /// and replace stays null.
    /// </summary>
    public EditSubstringDialog()
    {
        find = string.Empty;
        positions = Storage.Substring.Positions.Start | Storage.Substring.Positions.End;
    }

    /// <summary>
    /// Prefills the dialog from an existing substring. These values only matter on first creation;
    /// after recreation RestoreInstanceState supplies them instead.
    /// </summary>
    internal EditSubstringDialog(string find, bool isRegex, Storage.Substring.Positions positions, Storage.Substring.Mode mode, string? replace)
    {
        this.find = find;
        this.isRegex = isRegex;
        this.positions = positions;
        this.mode = mode;
        this.replace = replace;
    }

    /// <summary>
    /// Inflates the layout and looks up the views. It then loads state from the current fields
    /// (first show) or from the saved bundle, copies that into the views, registers listeners and
    /// adds OK and Cancel. Enabled states are refreshed only once the dialog is shown.
    /// </summary>
    public override Dialog OnCreateDialog(Bundle? savedInstanceState)
    {
        AlertDialog.Builder dialogBuilder;
        View dialogView;
        AlertDialog dialog;

        dialogBuilder = new AlertDialog.Builder(Activity!);
        dialogView = Activity!.LayoutInflater.Inflate(Resource.Layout.EditSubstringDialog, null)!;

        findView = dialogView.FindViewById<EditText>(Resource.Id.EditSubstringDialogFindText)!;
        isRegexCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.EditSubstringDialogIsRegex)!;
        startCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.EditSubstringDialogStart)!;
        middleCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.EditSubstringDialogMiddle)!;
        endCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.EditSubstringDialogEnd)!;
        requireExistCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.EditSubstringDialogRequireExist)!;
        requireAbsentCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.EditSubstringDialogRequireAbsent)!;
        replaceCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.EditSubstringDialogReplaceCheckbox)!;
        replaceView = dialogView.FindViewById<EditText>(Resource.Id.EditSubstringDialogReplaceText)!;

        // On first creation only the default text color is captured; the other fields already hold
        // constructor values.
        if (savedInstanceState == null)
        {
            InitializeInstanceState();
        }
        else
        {
            RestoreInstanceState(savedInstanceState);
        }

        // Must come after the restore so that restored values, not constructor defaults, are
        // shown.
        PopulateViews();

        Miscellaneous.AddOnGlobalLayout(findView, () =>
        {
            findView.AddTextChangedListener(new FindTextWatcher(this));
        });

        Miscellaneous.AddOnGlobalLayout(isRegexCheckbox, () =>
        {
            isRegexCheckbox.CheckedChange += OnIsRegexCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(startCheckbox, () =>
        {
            startCheckbox.CheckedChange += OnPositionCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(middleCheckbox, () =>
        {
            middleCheckbox.CheckedChange += OnPositionCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(endCheckbox, () =>
        {
            endCheckbox.CheckedChange += OnPositionCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(requireExistCheckbox, () =>
        {
            requireExistCheckbox.CheckedChange += OnRequireExistCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(requireAbsentCheckbox, () =>
        {
            requireAbsentCheckbox.CheckedChange += OnRequireAbsentCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(replaceCheckbox, () =>
        {
            replaceCheckbox.CheckedChange += OnReplaceCheckedChange;
        });

        Miscellaneous.AddOnGlobalLayout(replaceView, () =>
        {
            replaceView.AddTextChangedListener(new ReplaceTextWatcher(this));
        });

        dialogBuilder.SetView(dialogView);
        dialogBuilder.SetPositiveButton(Resource.String.Ok, OnOkClick);
        dialogBuilder.SetNegativeButton(Resource.String.Cancel, OnCancelClick);
        dialog = dialogBuilder.Create();

        // Have to use ShowEvents (since OnCreate happens before DialogView gets instantiated by dialog type)
        dialog.ShowEvent += (s, e) => RefreshViewsOnFind();
        // Runs after the find refresh, so the mode rules (RequireAbsent locking replace off) have
        // the final say over the replace controls.
        dialog.ShowEvent += (s, e) => RefreshViewsOnMode();

        return dialog;
    }

    /// <summary>
    /// Captures the theme color before RefreshFindViewColors gets a chance to recolor the box.
    /// </summary>
    private void InitializeInstanceState()
    {
        defaultFindTextColor = findView!.CurrentTextColor;
    }

    /// <summary>
    /// Reads the same keys OnSaveInstanceState writes, with enums carried as ints. A missing
    /// replace comes back null and keeps the "no replacement" meaning.
    /// </summary>
    private void RestoreInstanceState(Bundle bundle)
    {
        defaultFindTextColor = bundle.GetInt(nameof(defaultFindTextColor));
        find = bundle.GetString(nameof(find))!;
        isRegex = bundle.GetBoolean(nameof(isRegex));
        positions = (Storage.Substring.Positions)bundle.GetInt(nameof(positions));
        mode = (Storage.Substring.Mode)bundle.GetInt(nameof(mode));
        replace = bundle.GetString(nameof(replace));
    }

    /// <summary>
    /// Keys are the field names via nameof, so renaming a field changes its key on both the save
    /// and restore side together.
    /// </summary>
    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        outState.PutInt(nameof(defaultFindTextColor), defaultFindTextColor);
        outState.PutString(nameof(find), find);
        outState.PutBoolean(nameof(isRegex), isRegex);
        outState.PutInt(nameof(positions), (int)positions);
        outState.PutInt(nameof(mode), (int)mode);
        outState.PutString(nameof(replace), replace);
    }

    /// <summary>
    /// Mode maps onto two checkboxes: RequireExist checks one and RequireAbsent the other, and any
    /// other value leaves both clear. The replace checkbox shows whether replace is non-null.
    /// </summary>
    private void PopulateViews()
    {
        findView!.Text = find;
        isRegexCheckbox!.Checked = isRegex;
        startCheckbox!.Checked = positions.HasFlag(Storage.Substring.Positions.Start);
        middleCheckbox!.Checked = positions.HasFlag(Storage.Substring.Positions.Middle);
        endCheckbox!.Checked = positions.HasFlag(Storage.Substring.Positions.End);
        requireExistCheckbox!.Checked = mode == Storage.Substring.Mode.RequireExist;
        requireAbsentCheckbox!.Checked = mode == Storage.Substring.Mode.RequireAbsent;
        replaceCheckbox!.Checked = replace != null;
        replaceView!.Text = replace;
    }

    /// <summary>
    /// OK needs at least one position, valid regex when regex is on, and either find text plus a
    /// mode or replace, or non-empty replace text alone. For example, find "a(" with regex on
    /// disables OK. Empty find with replace "x" and Start enables it. Any input with positions 0
    /// disables it.
    /// </summary>
    private void RefreshPositiveButtonEnabled()
    {
        bool findComplete;
        bool positionsComplete;
        bool modeComplete;
        bool replaceComplete;
        bool replaceNotEmpty;
        bool findValid;

        findComplete = !string.IsNullOrEmpty(find);
        // A zero mode counts as incomplete, so with find text the user must pick a mode or turn
        // replace on.
        positionsComplete = positions != 0u;
        modeComplete = mode != 0u;
        replaceComplete = replace != null;
        replaceNotEmpty = !string.IsNullOrEmpty(replace);
        findValid = !isRegex || Miscellaneous.IsValidRegex(find);
        PositiveButton.Enabled = ((findComplete && (modeComplete || replaceComplete)) || replaceNotEmpty) && findValid && positionsComplete;
    }

    private void EnablePositions(bool enable)
    {
        startCheckbox!.Enabled = enable;
        middleCheckbox!.Enabled = enable;
        endCheckbox!.Enabled = enable;
    }

    /// <summary>
    /// Empty find means a replace-only rule: regex, the middle position and both modes are cleared
    /// and locked, and replace is forced on. Changing Checked fires the registered handlers, so the
    /// fields follow. Unchecking Middle drops the Middle flag, and checking replace sets replace
    /// from its text box.
    /// </summary>
    private void RefreshViewsOnFind()
    {
        if (string.IsNullOrEmpty(find))
        {
            isRegexCheckbox!.Checked = false;
            isRegexCheckbox!.Enabled = false;
            middleCheckbox!.Checked = false;
            middleCheckbox!.Enabled = false;
            requireExistCheckbox!.Checked = false;
            requireExistCheckbox!.Enabled = false;
            requireAbsentCheckbox!.Checked = false;
            requireAbsentCheckbox!.Enabled = false;
            replaceCheckbox!.Checked = true;
            replaceCheckbox!.Enabled = false;
        }
        else
        {
            isRegexCheckbox!.Enabled = true;
            RefreshFindViewColors();
            EnablePositions(true);
            requireExistCheckbox!.Enabled = true;
            requireAbsentCheckbox!.Enabled = true;
            // RequireAbsent keeps replace locked here too, matching RefreshViewsOnMode.
            replaceCheckbox!.Enabled = mode != Storage.Substring.Mode.RequireAbsent;
        }

        RefreshPositiveButtonEnabled();
    }

    /// <summary>
    /// With regex on, the color shows whether the box's text parses as a regex; otherwise the
    /// captured default color is restored.
    /// </summary>
    private void RefreshFindViewColors()
    {
        int color;
        Color findTextColor;

        color = defaultFindTextColor;

        if (isRegex)
        {
            int id = Miscellaneous.IsValidRegex(findView!.Text)
                ? Resource.Color.ValidText
                : Resource.Color.ErrorText;

            color = ContextCompat.GetColor(Context!, id);
        }

        findTextColor = new Color(color);
        findView!.SetTextColor(findTextColor);
    }

    /// <summary>
    /// Keeps the two mode checkboxes a mutually exclusive pair driven by mode. For example, a user
    /// checks RequireAbsent while RequireExist is on, so mode becomes RequireAbsent. RequireExist
    /// is then unchecked here without its handler resetting mode to Optional, and replace is
    /// switched off and locked.
    /// </summary>
    private void RefreshViewsOnMode()
    {
        // Disable event handlers to prevent recursion
        requireExistCheckbox!.CheckedChange -= OnRequireExistCheckedChange;
        requireAbsentCheckbox!.CheckedChange -= OnRequireAbsentCheckedChange;

        if (mode == Storage.Substring.Mode.RequireAbsent)
        {
            requireExistCheckbox!.Checked = false;
            requireAbsentCheckbox!.Checked = true;
            // OnReplaceCheckedChange stays registered, so unchecking here also sets replace to
            // null.
            replaceCheckbox!.Checked = false;
            replaceCheckbox!.Enabled = false;
            replaceView!.Enabled = false;
        }
        else
        {
            if (mode == Storage.Substring.Mode.RequireExist)
            {
                requireAbsentCheckbox!.Checked = false;
                requireExistCheckbox!.Checked = true;
            }

            // Replace can only be toggled when there is find text; with empty find,
            // RefreshViewsOnFind keeps it forced on.
            replaceCheckbox!.Enabled = !string.IsNullOrEmpty(find);
            replaceView!.Enabled = replaceCheckbox!.Checked;
        }

        RefreshPositiveButtonEnabled();

        // Restore event handlers
        requireExistCheckbox!.CheckedChange += OnRequireExistCheckedChange;
        requireAbsentCheckbox!.CheckedChange += OnRequireAbsentCheckedChange;
    }

    /// <summary>
    /// The local variable shadows the field of the same name but is the same view, taken from
    /// sender.
    /// </summary>
    private void OnIsRegexCheckedChange(object? sender, CheckedChangeEventArgs e)
    {
        var isRegexCheckbox = (CheckBox)sender!;
        bool check = isRegexCheckbox.Checked;
        isRegex = check;
        RefreshViewsOnFind();
    }

    /// <summary>
    /// One handler serves all three position checkboxes, and sender identity picks the flag. For
    /// example, Start|End plus a check on Middle gives Start|Middle|End, and then unchecking Start
    /// gives Middle|End. Clearing all three leaves 0, which disables OK.
    /// </summary>
    private void OnPositionCheckedChange(object? sender, CheckedChangeEventArgs e)
    {
        var positionCheckbox = (CheckBox)sender!;
        bool check = positionCheckbox.Checked;
        Storage.Substring.Positions check_position;

        if (ReferenceEquals(positionCheckbox, startCheckbox))
        {
            check_position = Storage.Substring.Positions.Start;
        }
        else if (ReferenceEquals(positionCheckbox, middleCheckbox))
        {
            check_position = Storage.Substring.Positions.Middle;
        }
        else if (ReferenceEquals(positionCheckbox, endCheckbox))
        {
            check_position = Storage.Substring.Positions.End;
        }
        else
        {
            // Reached only if this handler is attached to some other checkbox.
            throw new InvalidOperationException("Checkbox is not mapped to a substring position");
        }

        if (check)
        {
            this.positions |= check_position;
        }
        else
        {
            this.positions &= ~check_position;
        }

        RefreshPositiveButtonEnabled();

    }
    /// <summary>
    /// Unchecking falls back to Optional. RefreshViewsOnMode then syncs the other checkbox with
    /// both mode handlers detached, so this handler is not re-entered.
    /// </summary>
    private void OnRequireExistCheckedChange(object? sender, CheckedChangeEventArgs e)
    {
        if (requireExistCheckbox!.Checked)
        {
            this.mode = Storage.Substring.Mode.RequireExist;
        }
        else
        {
            this.mode = Storage.Substring.Mode.Optional;
        }

        RefreshViewsOnMode();
    }

    private void OnRequireAbsentCheckedChange(object? sender, CheckedChangeEventArgs e)
    {
        if (requireAbsentCheckbox!.Checked)
        {
            this.mode = Storage.Substring.Mode.RequireAbsent;
        }
        else
        {
            this.mode = Storage.Substring.Mode.Optional;
        }

        RefreshViewsOnMode();
    }

    /// <summary>
    /// Turning replace on takes whatever the text box holds, or an empty string, so replace becomes
    /// non-null and counts as complete even when empty.
    /// </summary>
    private void OnReplaceCheckedChange(object? sender, CheckedChangeEventArgs e)
    {
        if (replaceCheckbox!.Checked)
        {
            replace = replaceView!.Text ?? string.Empty;
            replaceView.Enabled = true;
        }
        else
        {
            replace = null;
            replaceView!.Enabled = false;
        }

        RefreshPositiveButtonEnabled();
    }

    /// <summary>
    /// Listener objects passed to Android must derive from Java.Lang.Object. Only AfterTextChanged
    /// does work: it copies the box text into find and reruns the find refresh.
    /// </summary>
    private class FindTextWatcher : Java.Lang.Object, ITextWatcher
    {
        private EditSubstringDialog super;

        internal FindTextWatcher(EditSubstringDialog super)
        {
            this.super = super;
        }

        public void AfterTextChanged(IEditable? s)
        {
            super.find = super.findView!.Text!;
            super.RefreshViewsOnFind();
        }

        public void BeforeTextChanged(ICharSequence? s, int start, int count, int after) { }

        public void OnTextChanged(ICharSequence? s, int start, int before, int count) { }
    }

    /// <summary>
    /// Keeps replace equal to the replace box text after every edit and rechecks whether OK may be
    /// enabled.
    /// </summary>
    private class ReplaceTextWatcher : Java.Lang.Object, ITextWatcher
    {
        private EditSubstringDialog super;

        internal ReplaceTextWatcher(EditSubstringDialog super)
        {
            this.super = super;
        }

        public void AfterTextChanged(IEditable? s)
        {
            super.replace = super.replaceView!.Text!;
            super.RefreshPositiveButtonEnabled();
        }

        public void BeforeTextChanged(ICharSequence? s, int start, int count, int after) { }

        public void OnTextChanged(ICharSequence? s, int start, int before, int count) { }
    }

    /// <summary>
    /// Hands out the fields, not the views; the handlers keep the fields current.
    /// </summary>
    private void OnOkClick(object? sender, DialogClickEventArgs e)
    {
        OnEditSubstringComplete?.Invoke(find, isRegex, positions, mode, replace);
    }

    private void OnCancelClick(object? sender, DialogClickEventArgs e)
    {
        OnEditSubstringCancel?.Invoke();
    }
}
