using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using System;

namespace Taltedex.Android.Core.ContactMatches;

/// <summary>
/// <see cref="ActionModeFragment{ContactMatch}"/> for editing <see cref="ContactMatch"/> instances
/// </summary>
public class EditContactMatchesFragment : ActionModeFragment<ContactMatch>
{
    /// <summary>
    /// The same tag is used to show the dialog and to find it again after recreation, so events can
    /// be reconnected.
    /// </summary>
    private const string EditContactMatchTag = "editContactMatch";

    /// <summary>
    /// The index of the <see cref="ContactMatch"/> being edited by a <see cref="EditContactMatchDialog"/>
    /// </summary>
    private int? editContactMatchIndex;

    protected override int ViewResourceLayout
    {
        get => Resource.Layout.EditContactMatchesFragment;
    }

    protected override int RecyclerViewResourceId
    {
        get => Resource.Id.EditContactMatchesFragmentRecyclerView;
    }

    protected override int NoItemsViewResourceId
    {
        get => Resource.Id.EditContactMatchesFragmentNoContactMatchesView;
    }

    protected override int? CreateItemViewResourceId
    {
        get => Resource.Id.EditContactMatchesFragmentAdd;
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        if (savedInstanceState != null)
        {
            // A dialog recreated by the fragment manager has lost its event handlers, so they are
            // attached again here or OK and Cancel would do nothing.
            RestoreEditDialogState(savedInstanceState);
            // Restored alongside the dialog so that completing a restored dialog still edits the
            // right item instead of adding a new one.
            editContactMatchIndex = savedInstanceState.GetNullableInt("editContactMatchIndex");
        }
    }

    internal override ActionModeEntityViewsAdapter<ContactMatch> OnCreateActionModeAdapter()
    {
        return new ContactMatchViewsAdapter(Activity!);
    }

    /// <summary>
    /// Restore the state of any <see cref="EditContactMatchDialog"/>
    /// </summary>
    /// <param name="bundle"><see cref="Bundle"/> containing saved state</param>
    void RestoreEditDialogState(Bundle bundle)
	{
        EditContactMatchDialog? dialog = Miscellaneous.FindFragmentByTag<EditContactMatchDialog>(ChildFragmentManager, EditContactMatchTag);
        if (dialog != null)
        {
            dialog.OnEditContactMatchComplete += OnEditContactMatchComplete;
            dialog.OnEditContactMatchCancel += OnEditContactMatchCancel;
        }
    }

    /// <summary>
    /// Persist any relevant instance state
    /// </summary>
    /// <param name="outState"><see cref="Bundle"/> to save state to</param>
    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        outState.PutNullableInt("editContactMatchIndex", editContactMatchIndex);
    }

    /// <summary>
    /// Handle a new entity creation view click
    /// </summary>
    protected override void OnCreateItemViewClick()
    {
        base.OnCreateItemViewClick();

        LaunchEditContactMatchDialog();
    }

    /// <summary>
    /// Add <see cref="ContactMatch"/> instances as <see cref="AdapterItem{ContactMatch}"/> instances
    /// to the <see cref="ActionModeFragment{ContactMatch}.Adapter"/>
    /// </summary>
    /// <param name="contactMatches"><see cref="ContactMatch"/> instances to be added</param>
    internal override void AddRange(params ContactMatch[] contactMatches)
    {
        foreach (ContactMatch contactMatch in contactMatches)
        {
            // Each match is copied into a new adapter item's entity instead of putting the given
            // instance into the list.
            AdapterItem<ContactMatch> item = new AdapterItem<ContactMatch>();
            item.Entity.Match = contactMatch.Match;
            item.Entity.Positions = contactMatch.Positions;
            AddRange(item);
        }
    }

    /// <summary>
    /// Handle an entity targeted event
    /// </summary>
    /// <param name="entity">Entity that was targeted</param>
    /// <param name="index">Index of entity that was targeted</param>
    protected override void OnEntityTargeted(ContactMatch entity, int index)
    {
        base.OnEntityTargeted(entity, index);

        // Set before the dialog is shown so that completion replaces this item rather than adding
        // a new one.
        editContactMatchIndex = index;
        LaunchEditContactMatchDialog(entity);
    }

    /// <summary>
    /// Launch a <see cref="EditContactMatchDialog"/> dialog in create mode
    /// </summary>
    internal void LaunchEditContactMatchDialog()
    {
        // Cleared here, since an edit dialog closed with back or an outside touch never cancels.
        editContactMatchIndex = null;
        EditContactMatchDialog dialog = new EditContactMatchDialog();
        dialog.OnEditContactMatchComplete += OnEditContactMatchComplete;
        dialog.OnEditContactMatchCancel += OnEditContactMatchCancel;
        dialog.Show(ChildFragmentManager, EditContactMatchTag);
    }

    /// <summary>
    /// Launch a <see cref="EditContactMatchDialog"/> dialog in edit mode
    /// </summary>
    /// <param name="contactMatch"><see cref="ContactMatch"/> to be editted</param>
    internal void LaunchEditContactMatchDialog(ContactMatch contactMatch)
    {
        EditContactMatchDialog dialog = new EditContactMatchDialog(contactMatch.Match, contactMatch.Positions);
        dialog.OnEditContactMatchComplete += OnEditContactMatchComplete;
        dialog.OnEditContactMatchCancel += OnEditContactMatchCancel;
        dialog.Show(ChildFragmentManager, EditContactMatchTag);
    }

    /// <summary>
    /// Handle the contact match edit cancellation
    /// </summary>
    void OnEditContactMatchCancel()
	{
        // Cleared so that the next dialog, opened from the add button, creates a new match.
        editContactMatchIndex = null;
    }

    /// <summary>
    /// Handle the contact match edit completion
    /// </summary>
    /// <param name="match">The edited match string</param>
    /// <param name="positions">The edited caller name positions</param>
    void OnEditContactMatchComplete(string match, Storage.ContactMatch.Positions positions)
    {
        if (editContactMatchIndex.HasValue)
        {
            int index = editContactMatchIndex.Value;
            // Updates the existing entity in place and then tells the adapter to rebind only that
            // row.
            ContactMatch contactMatch = this[index];
            contactMatch.Match = match;
            contactMatch.Positions = positions;
            NotifyItemChanged(index);
            // Reset so that the next dialog, unless it is targeted at an item, adds a match.
            editContactMatchIndex = null;
        }
        else
        {
            AdapterItem<ContactMatch> item = new AdapterItem<ContactMatch>();
            item.Entity.Match = match;
            item.Entity.Positions = positions;
            AddRange(item);
        }
    }

    /// <summary>
    /// Create a concrete <see cref="ContextualActionModeCallback"/> for the <see cref="ContactMatch"/> type
    /// </summary>
    internal override ContextualActionModeCallback OnCreateContextualActionModeCallback()
    {
        return new EditContactMatchesContextualActionModeCallback();
    }
}
