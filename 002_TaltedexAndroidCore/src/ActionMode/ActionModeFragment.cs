/*
 * Hosts an action-mode adapter in a fragment and drives the contextual toolbar around its
 * selection. OnCreateAdapter stores the subclass's adapter, and the adapter's active-state changes
 * are relayed through OnActionModeActiveChange. StartActivityActionMode opens the toolbar with a
 * callback whose delete, other-item and destroy events come back here. Delete asks for
 * confirmation in a child dialog and then removes the selected rows. Other items hand the selected
 * entities to an overridable hook, and closing the toolbar deactivates the adapter, which clears
 * the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.View;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.ActionMode
{
    using R = _Microsoft.Android.Resource.Designer.Resource;
    using ActionMode = AndroidX.AppCompat.View.ActionMode;

    public abstract class ActionModeFragment<E> : EntityViewsFragment<E>
        where E : BundleableEntity, new()
    {
        const string DeleteConfirmDialogTag = "deleteConfirm";

        private AppCompatActivity Activity => (AppCompatActivity)base.Activity!;

        private ActionModeEntityViewsAdapter<E>? adapter;

        internal delegate void ActionModeActiveChange(bool oldValue, bool newValue);

        internal event ActionModeActiveChange? OnActionModeActiveChange;

        internal bool IsActionModeActive
        {
            get => adapter!.IsActionModeActive;
            set => adapter!.IsActionModeActive = value;
        }

        internal virtual bool IsActionModeEnabled
        {
            get => adapter!.IsActionModeEnabled;
            set => adapter!.IsActionModeEnabled = value;
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The adapter field must already be set through OnCreateAdapter when this runs,
            // otherwise the null-forgiving access throws.
            adapter!.OnIsActionModeActiveChange += OnAdapterIsActionModeActiveChange;
        }

        internal override EntityViewsAdapter<E> OnCreateAdapter()
        {
            ActionModeEntityViewsAdapter<E> actionModeAdapter = OnCreateActionModeAdapter();
            adapter = actionModeAdapter;
            return actionModeAdapter;
        }

        internal abstract ActionModeEntityViewsAdapter<E> OnCreateActionModeAdapter();

        private void OnAdapterIsActionModeActiveChange(bool oldValue, bool newValue)
        {
            OnActionModeActiveChange?.Invoke(oldValue, newValue);
        }

        internal void StartActivityActionMode()
        {
            ContextualActionModeCallback contextualActionModeCallback = OnCreateContextualActionModeCallback();
            contextualActionModeCallback.OnDeleteClick += OnActionModeDeleteClick;
            contextualActionModeCallback.OnActionModeItemClick += OnActionModeItemClick;
            contextualActionModeCallback.OnActionModeDestroy += OnActionModeDestroy;

            var actionMode = Activity.StartSupportActionMode(contextualActionModeCallback)!;

            // A confirm dialog found under the tag, such as one the fragment manager restored, is
            // wired to the new action mode. Confirming it then deletes the selection and finishes
            // this mode.
            var deleteConfirmDialogFragment = Miscellaneous.FindFragmentByTag<ConfirmAlertDialogFragment>(ChildFragmentManager, DeleteConfirmDialogTag);

            if (deleteConfirmDialogFragment != null)
            {
                deleteConfirmDialogFragment.OnPositiveClick += () => OnActionModeDeleteConfirm(actionMode);
            }
        }

        /// <summary>
        /// Scans every adapter item and returns the positions of selected items in ascending order;
        /// an empty array means nothing is selected.
        /// </summary>
        private int[] GetSelectedIndices()
        {
            int count = ItemCount;

            List<int> indices = new List<int>();
            for (int i = 0; i < count; i++)
            {
                if (adapter![i].Selected)
                    indices.Add(i);
            }

            return indices.ToArray();
        }

        private void OnActionModeDeleteClick(ActionMode mode)
        {
            int selectedEntitiesCount = GetSelectedIndices().Length;

            // With nothing selected there is nothing to confirm, so the toolbar just closes.
            if (selectedEntitiesCount != 0)
            {
                string title = GetString(R.String.ActionModeDeleteConfirmTitle)!;
                // The count is passed twice: once to pick the plural form and once as the format
                // argument, so 3 selects the plural text and fills it with 3.
                string message = Context!.Resources!.GetQuantityString(R.Plurals.ActionModeDeleteConfirmMessageFormat, selectedEntitiesCount, selectedEntitiesCount)!;
                string textPositive = GetString(R.String.ActionModeDeleteConfirmPositive)!;
                string textNegative = GetString(R.String.ActionModeDeleteConfirmNegative)!;

                var confirmDialogFragment = new ConfirmAlertDialogFragment(title, message, textPositive, textNegative);
                confirmDialogFragment.OnPositiveClick += () => OnActionModeDeleteConfirm(mode);
                confirmDialogFragment.Show(ChildFragmentManager, DeleteConfirmDialogTag);
            }
            else
                mode.Finish();
        }

        private void OnActionModeDeleteConfirm(ActionMode actionMode)
        {
            var selectedIndices = GetSelectedIndices();
            // Indices are read again at confirm time rather than reused from the click, so the
            // selection as it stands when the user confirms is what gets removed.
            RemoveBulk(selectedIndices);

            actionMode.Finish();
        }

        private void OnActionModeItemClick(ActionMode mode, int itemId)
        {
            var selectedEntitiesList = new List<E>();

            var itemCount = ItemCount;
            for (var i = 0; i < itemCount; i++)
            {
                var item = adapter![i];
                if (item.Selected)
                    selectedEntitiesList.Add(item.Entity);
            }

            // The hook returns whether the toolbar should close; the default implementation
            // returns true.
            if (OnActionModeItemClick(itemId, selectedEntitiesList.ToArray()))
                mode.Finish();
        }

        protected virtual bool OnActionModeItemClick(int itemId, params E[] selectedEntities) { return true; }

        internal abstract ContextualActionModeCallback OnCreateContextualActionModeCallback();

        private void OnActionModeDestroy(ActionMode mode)
        {
            // Clearing the active flag makes the adapter deselect all items and raise its change
            // event, which this fragment relays.
            IsActionModeActive = false;
        }
    }
}
