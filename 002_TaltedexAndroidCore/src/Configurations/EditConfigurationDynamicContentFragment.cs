/*
 * Edits the list of dynamic-content substrings in a configuration editor, hosting an
 * EditSubstringsFragment as its child list. The list is in use only while static-content mode is
 * off and the actions mode includes messages. Changes to either setting, to the items or to their
 * order run RefreshState. RefreshState shows or hides the list, swaps the instructions, sets
 * completion from SubstringsConflict and refreshes the Add menu item. Both settings are saved with
 * the instance state and restored in OnViewCreated.
 */
namespace Taltedex.Android.Core.Configurations;

using Widget = global::Android.Widget;

using Substrings;

using Substring = Storage.Substring;
using View = global::Android.Views.View;
using ViewStates = global::Android.Views.ViewStates;
using Regex = System.Text.RegularExpressions.Regex;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;
using Bundle = global::Android.OS.Bundle;
using ViewGroup = global::Android.Views.ViewGroup;
using IMenu = global::Android.Views.IMenu;
using IMenuItem = global::Android.Views.IMenuItem;
using MenuInflater = global::Android.Views.MenuInflater;
using MySubstring = Substrings.Substring;

internal class EditConfigurationDynamicContentFragment : EditConfigurationEntitiesFragment<EditSubstringsFragment, MySubstring> {
    internal delegate void SubstringsRearranged();

    private bool isStaticContentModeEnabled;

    private ConfigurationActionsMode actionsMode;

    private Widget.TextView instructionsView;
    private Widget.TextView errorView;

    protected override int FragmentContainerId => Resource.Id.EditConfigurationDynamicContentFragmentContainer;

    protected override int ViewResourceLayout => Resource.Layout.EditConfigurationDynamicContentFragment;

    protected override int? BackViewResourceId => Resource.Id.EditConfigurationDynamicContentFragmentBack;

    protected override int DoneViewResourceId => Resource.Id.EditConfigurationDynamicContentFragmentNext;

    /// <summary>
    /// The setter refreshes the screen at once, so it may be set only after OnCreateView has found
    /// instructionsView and the child list exists.
    /// </summary>
    internal bool IsStaticContentModeEnabled {
        get => isStaticContentModeEnabled;
        set {
            isStaticContentModeEnabled = value;
            RefreshState();
        }
    }

    internal ConfigurationActionsMode ActionsMode {
        get => actionsMode;
        set {
            actionsMode = value;
            RefreshState();
        }
    }

    /// <summary>
    /// Example: with static mode off and ActionsMode of Messages | Calls this is true; with Calls
    /// alone it is false and the list is hidden.
    /// </summary>
    internal override bool IsEnabled => !IsStaticContentModeEnabled && ActionsMode.HasFlag(ConfigurationActionsMode.Messages);

    internal event SubstringsRearranged OnSubstringsRearranged;

    public override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);
        HasOptionsMenu = true;
    }

    public override View OnCreateView(global::Android.Views.LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
        View root = base.OnCreateView(inflater, container, savedInstanceState);

        instructionsView = root.FindViewById<Widget.TextView>(Resource.Id.EditConfigurationDynamicContentFragmentInstructions);
        errorView = root.FindViewById<Widget.TextView>(Resource.Id.EditConfigurationDynamicContentFragmentError);

        return root;
    }

    /// <summary>
    /// Handlers are attached here because EntitiesFragment and the views exist only after
    /// OnCreateView. Assigning the two properties then runs RefreshState. On recreation it uses the
    /// saved values; on first creation, static mode is off and both messages and calls are
    /// selected.
    /// </summary>
    public override void OnViewCreated(View view, Bundle savedInstanceState) {
        base.OnViewCreated(view, savedInstanceState);
        
        OnEntityChange += OnSubstringChange;
        EntitiesFragment.OnSubstringsRearranged += OnEntitiesRearranged;
        OnItemCountChange += OnSubstringCountChange;

        if (savedInstanceState != null) {
            IsStaticContentModeEnabled = savedInstanceState.GetBoolean(nameof(IsStaticContentModeEnabled));
            ActionsMode = (ConfigurationActionsMode)savedInstanceState.GetInt(nameof(ActionsMode));
        }
        else {
            IsStaticContentModeEnabled = false;
            ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
        }

        (MySubstring firstConflicted, MySubstring secondConflicted) = SubstringsConflict();

        RefreshErrorView(firstConflicted, secondConflicted);
    }

    protected override EditSubstringsFragment OnCreateFragment() => new();

    public override void OnSaveInstanceState(Bundle outState) {
        base.OnSaveInstanceState(outState);
        
        outState.PutBoolean(nameof(IsStaticContentModeEnabled), IsStaticContentModeEnabled);
        outState.PutInt(nameof(ActionsMode), (int)ActionsMode);
    }

    /// <summary>
    /// This runs after RefreshState invalidates the menu, so Add is visible only while the list is
    /// in use.
    /// </summary>
    public override void OnPrepareOptionsMenu(IMenu menu) {
        base.OnPrepareOptionsMenu(menu);
        menu.FindItem(Resource.Id.Add).SetVisible(IsEnabled);
    }

    public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) {
        inflater.Inflate(Resource.Menu.ConfigurationSubstringsFragment, menu);
    }

    public override bool OnOptionsItemSelected(IMenuItem item) {
        if (item.ItemId == Resource.Id.Add) {
            OnAddSubstring();
            return true;
        }

        return base.OnOptionsItemSelected(item);
    }

    private void OnAddSubstring() {
        EntitiesFragment.LaunchEditSubstringDialog();
    }

    private void OnSubstringCountChange(int oldCount, int newCount) {
        RefreshState();
    }

    private void OnSubstringChange(int index) {
        RefreshState();
    }

    private void OnEntitiesRearranged() {
        RefreshState();
        OnSubstringsRearranged?.Invoke();
    }

    /// <summary>
    /// Both branches commit the show or hide with CommitNow, so the list's visibility has changed
    /// before the call returns. When the list is unused the section counts as complete and the
    /// error is hidden; otherwise completion requires that no pair of substrings conflicts.
    /// </summary>
    private void RefreshState() {
        if (IsEnabled) {
            instructionsView.SetText(Resource.String.ConfigurationDynamicContentEnabledInstructions);

            using (var transaction = ChildFragmentManager.BeginTransaction()) {
                transaction.Show(EntitiesFragment);
                transaction.CommitNow();
            }

            (MySubstring firstConflicted, MySubstring secondConflicted) = SubstringsConflict();

            IsComplete = firstConflicted == null && secondConflicted == null;
            RefreshErrorView(firstConflicted, secondConflicted);
        }
        else {
            var stringIdentifier = IsStaticContentModeEnabled
                ? Resource.String.ConfigurationDynamicContentDisabledStaticMessageInstructions
                : Resource.String.ConfigurationDynamicContentDisabledCallsOnlyInstructions;

            instructionsView.SetText(stringIdentifier);

            using (var transaction = ChildFragmentManager.BeginTransaction()) {
                transaction.Hide(EntitiesFragment);
                transaction.CommitNow();
            }

            IsComplete = true;
            RefreshErrorView(null, null);
        }

        Activity.InvalidateOptionsMenu();
    }

    /// <summary>
    /// Compares each substring i with every later substring j and returns the first pair, in list
    /// order, that cannot hold together; (null, null) means no conflict. A pair is checked only
    /// where j's positions overlap the positions of i that are still competing. The order of the
    /// pair matters, since each rule reads i's mode or replacement against j's find and mode.
    /// </summary>
    private (MySubstring firstConflicted, MySubstring secondConflicted) SubstringsConflict() {
        var itemCount = ItemCount;

        for (var i = 0; i < itemCount; i++) {
            MySubstring substring = EntitiesFragment[i];

            var find = substring.Find;
            var positions = substring.Positions;
            var mode = substring.Mode;
            var replace = substring.Replace;

            Substring.Positions competingPositions = positions;

            for (var j = i + 1; j < itemCount; j++) {
                MySubstring otherSubstring = EntitiesFragment[j];

                var otherFind = otherSubstring.Find;
                var otherPositions = otherSubstring.Positions;
                var otherMode = otherSubstring.Mode;

                if ((competingPositions & otherPositions) == 0) {
                    continue;
                }

                var sameBody = false;

                // Two plain texts share a body when either contains the other, and two patterns
                // only when they are identical. A pattern i shares a body with a plain j when it
                // finds a non-empty match in j's text. A plain i against a pattern j is never
                // treated as the same body.
                if (!substring.IsRegex && !otherSubstring.IsRegex) {
                    sameBody = find.Contains(otherFind) || otherFind.Contains(find);
                }
                else if (substring.IsRegex) {
                    if (otherSubstring.IsRegex) {
                        sameBody = find == otherFind;
                    }
                    else {
                        sameBody = Regex.Match(otherFind, find, RegexOptions.CultureInvariant).Length > 0;
                    }
                }

                // True when i's replacement contains j's find, as text or as a non-empty regex
                // match; a null or empty replacement never counts.
                var sameReplace = true;

                if (string.IsNullOrEmpty(replace)) {
                    sameReplace = false;
                }
                else {
                    if (!otherSubstring.IsRegex) {
                        sameReplace = replace.Contains(otherFind);
                    }
                    else {
                        sameReplace = Regex.Match(replace, otherFind, RegexOptions.CultureInvariant).Length > 0;
                    }
                }

                // This is a conflict when i must be absent and j, with a matching body, must
                // exist.
                if (sameBody && mode == Substring.Mode.RequireAbsent && otherMode == Substring.Mode.RequireExist) {
                    return (substring, otherSubstring);
                }

                // This is a conflict when j must exist and i replaces a matching body with an
                // empty string or with text lacking j's find; a null replacement skips the rule.
                if (sameBody && otherMode == Substring.Mode.RequireExist && replace != null) {
                    if (replace == string.Empty || !sameReplace) {
                        return (substring, otherSubstring);
                    }
                }

                // Example: i must exist, finds "a" and replaces it with "xbx", and j forbids plain
                // "b" on an overlapping position. "xbx" contains "b", so (i, j) is returned.
                if (mode == Substring.Mode.RequireExist && otherMode == Substring.Mode.RequireAbsent && !string.IsNullOrEmpty(replace) && sameReplace) {
                    return (substring, otherSubstring);
                }

                // An empty find on i conflicts with any later j that must be absent when j's find
                // appears in i's replacement.
                if (string.IsNullOrEmpty(find) && otherMode == Substring.Mode.RequireAbsent && sameReplace) {
                    return (substring, otherSubstring);
                }

                // These three steps compute competingPositions & ~otherPositions & positions,
                // dropping the positions j covers. Example with bits: i has 0b011 and j has 0b001,
                // which leaves 0b010, so a later substring on 0b001 alone skips the checks against
                // i.
                competingPositions = ~competingPositions | otherPositions;
                competingPositions = ~competingPositions;
                competingPositions &= positions;
            }
        }

        return ((MySubstring)null, (MySubstring)null);
    }

    /// <summary>
    /// IndexOf is zero-based, so a conflict between the first and third substrings shows 1 and 3 in
    /// the message.
    /// </summary>
    private void RefreshErrorView(MySubstring firstConflicted, MySubstring secondConflicted) {
        if (firstConflicted is null && secondConflicted is null) {
            errorView.Visibility = ViewStates.Gone;
            return;
        }

        var first = EntitiesFragment.IndexOf(firstConflicted);
        var second = EntitiesFragment.IndexOf(secondConflicted);

        errorView.Text = GetString(Resource.String.ConfigurationDynamicContentConflictFormat, first + 1, second + 1);

        errorView.Visibility = ViewStates.Visible;
    }
}
