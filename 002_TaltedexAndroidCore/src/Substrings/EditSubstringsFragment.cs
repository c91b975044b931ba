/*
 * Lists substring rules and lets the user add, edit and reorder them. Adding an item or targeting
 * one opens EditSubstringDialog under a fixed tag, and editSubstringIndex records which item is
 * being edited (null for a new one). The dialog's complete event then updates that item or appends
 * a new one. After recreation, OnCreate finds the dialog by tag and resubscribes, and the index
 * comes back from the saved bundle. Move up/down actions shift OrderIndex values, swap with
 * neighbours, re-sort and raise OnSubstringsRearranged.
 */
using System.Linq;

using Android.OS;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;

using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace Taltedex.Android.Core.Substrings;

public class EditSubstringsFragment : ActionModeFragment<Substring>
{
    /// <summary>
    /// The same tag is used to show the dialog and to find it again after recreation.
    /// </summary>
    private const string EditSubstringTag = "editSubstring";

    internal delegate void SubstringsRearranged();

    internal event SubstringsRearranged? OnSubstringsRearranged;

    /// <summary>
    /// Adapter position of the item being edited; null while adding a new item or when no edit is
    /// open.
    /// </summary>
    private int? editSubstringIndex;

    protected override int ViewResourceLayout => Resource.Layout.EditSubstringsFragment;
    protected override int RecyclerViewResourceId => Resource.Id.EditSubstringsFragmentRecyclerView;
    protected override int NoItemsViewResourceId => Resource.Id.EditSubstringsFragmentNoSubstringsView;
    protected override int? CreateItemViewResourceId => Resource.Id.EditSubstringsFragmentAdd;

    /// <summary>
    /// Event subscriptions are not saved with a dialog, so a recreated dialog is found by tag and
    /// its events are wired back to this fragment here.
    /// </summary>
    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        if (savedInstanceState != null)
        {
            RestoreEditDialogState();
            editSubstringIndex = Miscellaneous.GetNullableInt(savedInstanceState, nameof(editSubstringIndex));
        }
    }

    internal override ActionModeEntityViewsAdapter<Substring> OnCreateActionModeAdapter()
    {
        return new SubstringViewsAdapter(Activity!);
    }

    private void RestoreEditDialogState()
    {
        EditSubstringDialog? dialog;

        dialog = Miscellaneous.FindFragmentByTag<EditSubstringDialog>(ChildFragmentManager, EditSubstringTag);

        if (dialog != null)
        {
            dialog.OnEditSubstringComplete += OnEditSubstringComplete;
            dialog.OnEditSubstringCancel += OnEditSubstringCancel;
        }
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        Miscellaneous.PutNullableInt(outState, nameof(editSubstringIndex), editSubstringIndex);
    }

    protected override void OnCreateItemViewClick()
    {
        base.OnCreateItemViewClick();
        LaunchEditSubstringDialog();
    }

    /// <summary>
    /// Copies each field into a fresh adapter item rather than adding the given objects, then
    /// passes it to the AdapterItem overload.
    /// </summary>
    internal override void AddRange(params Substring[] substrings)
    {
        foreach (Substring substring in substrings)
        {
            var item = new AdapterItem<Substring>();
            item.Entity.Find = substring.Find;
            item.Entity.IsRegex = substring.IsRegex;
            item.Entity.Positions = substring.Positions;
            item.Entity.Mode = substring.Mode;
            item.Entity.Replace = substring.Replace;
            item.Entity.OrderIndex = substring.OrderIndex;
            AddRange(item);
        }
    }

    /// <summary>
    /// The index is stored before the dialog opens so that completion edits this item instead of
    /// appending.
    /// </summary>
    protected override void OnEntityTargeted(Substring entity, int index)
    {
        base.OnEntityTargeted(entity, index);
        editSubstringIndex = index;
        LaunchEditSubstringDialog(entity);
    }

    /// <summary>
    /// Clearing the index makes the dialog's result count as a new item.
    /// </summary>
    internal void LaunchEditSubstringDialog()
    {
        editSubstringIndex = null;
        var dialog = new EditSubstringDialog();
        dialog.OnEditSubstringComplete += OnEditSubstringComplete;
        dialog.OnEditSubstringCancel += OnEditSubstringCancel;
        dialog.Show(ChildFragmentManager, EditSubstringTag);
    }

    internal void LaunchEditSubstringDialog(Substring substring)
    {
        var dialog = new EditSubstringDialog(substring.Find, substring.IsRegex, substring.Positions, substring.Mode, substring.Replace);
        dialog.OnEditSubstringComplete += OnEditSubstringComplete;
        dialog.OnEditSubstringCancel += OnEditSubstringCancel;
        dialog.Show(ChildFragmentManager, EditSubstringTag);
    }

    private void OnEditSubstringCancel()
    {
        editSubstringIndex = null;
    }

    /// <summary>
    /// Order indices are normalized first so they match adapter positions. With an index, that item
    /// is edited in place and the adapter is notified; otherwise a new item is appended.
    /// </summary>
    private void OnEditSubstringComplete(string find, bool isRegex, Storage.Substring.Positions positions, Storage.Substring.Mode mode, string? replace)
    {
        NormalizeOrderIndices();

        if (editSubstringIndex != null)
        {
            var editIndex = editSubstringIndex.Value;
            var editItem = this[editIndex];
            editItem.Find = find;
            editItem.IsRegex = isRegex;
            editItem.Positions = positions;
            editItem.Mode = mode;
            editItem.Replace = replace;
            NotifyItemChanged(editIndex);
            editSubstringIndex = null;
        }
        else
        {
            var item = new AdapterItem<Substring>();
            item.Entity.Find = find;
            item.Entity.IsRegex = isRegex;
            item.Entity.Positions = positions;
            item.Entity.Mode = mode;
            item.Entity.Replace = replace;
            item.Entity.OrderIndex = ItemCount - 1;
            AddRange(item);
        }
    }

    internal override ContextualActionModeCallback OnCreateContextualActionModeCallback()
    {
        return new EditSubstringsContextualActionModeCallback();
    }

    /// <summary>
    /// Returns true for every id, including ids it does not handle.
    /// </summary>
    protected override bool OnActionModeItemClick(int itemId, params Substring[] selected)
    {
        if (itemId == Resource.Id.MoveUp)
        {
            MoveSubstrings(selected, -1);
        }
        else if (itemId == Resource.Id.MoveDown)
        {
            MoveSubstrings(selected, +1);
        }

        return true;
    }

    /// <summary>
    /// Moves each selected item one step by the offset and pushes whatever it lands on the other
    /// way, then sorts by OrderIndex. Items nearest the edge go first so a block moves together.
    /// For example, with A0 B1 C2 D3, moving B and C up takes B to 0 (A to 1), then C to 1 (A to
    /// 2), giving B C A D. A top item moved up gets -1 and no swap.
    /// </summary>
    private void MoveSubstrings(Substring[] substrings, int orderIndexOffset)
    {
        NormalizeOrderIndices();

        Substring[] allSubstrings = ToArray();

        Substring[] ordered = orderIndexOffset < 0
            ? substrings.OrderBy(s => s.OrderIndex).ToArray()
            : substrings.OrderByDescending(s => s.OrderIndex).ToArray();

        foreach (Substring substring in ordered)
        {
            substring.OrderIndex += orderIndexOffset;

            // Indices are unique after normalization; SingleOrDefault throws if more than one
            // substring matches.
            Substring? collided = allSubstrings.SingleOrDefault(s => !ReferenceEquals(s, substring) && s.OrderIndex == substring.OrderIndex);

            // No clean way to do swaps with this adapter type :( Its item supports
            // binding and recycling but adapter logic gets quite complex if Move(from,to)
            // is done...so we'll settle on modifying entities and then updating the adapter
            if (collided != null)
            {
                collided.OrderIndex -= orderIndexOffset;
            }
        }

        OrderBy(item => item.Entity.OrderIndex);

        OnSubstringsRearranged?.Invoke();
    }

    /// <summary>
    /// Rewrites OrderIndex to adapter positions 0..n-1, so the move arithmetic starts from
    /// contiguous, unique values.
    /// </summary>
    private void NormalizeOrderIndices()
    {
        for (int i = 0, count = ItemCount; i < count; i++)
        {
            this[i].OrderIndex = i;
        }
    }
}
