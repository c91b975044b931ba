/*
 * Lists break schedules on an action-mode recycler screen and edits them through
 * EditBreakScheduleDialog. Tapping the add view opens the dialog with no index, so completion
 * appends a new item. Targeting an existing entity records its index first, so completion
 * overwrites that row. The index is saved across recreation, and an open dialog found by its tag
 * gets its handlers back.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.BreakSchedules
{
    public class EditBreakSchedulesFragment : ActionModeFragment<BreakSchedule>
    {
        private const string EditScheduleTag = "editSchedule";

        /// <summary>
        /// null means the open dialog creates a schedule; a value is the row it edits. It is
        /// cleared on completion and on cancel.
        /// </summary>
        private int? editBreakScheduleIndex;

        protected override int ViewResourceLayout => Resource.Layout.EditBreakSchedulesFragment;
        protected override int RecyclerViewResourceId => Resource.Id.EditBreakSchedulesFragmentRecyclerView;
        protected override int NoItemsViewResourceId => Resource.Id.EditBreakSchedulesFragmentNoBreakSchedulesView;
        protected override int? CreateItemViewResourceId => Resource.Id.EditBreakSchedulesFragmentAdd;

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState != null)
            {
                // A dialog that the child fragment manager recreates has lost its event
                // subscriptions, so they are reattached here through its tag.
                RestoreEditDialogState(savedInstanceState);

                editBreakScheduleIndex = Miscellaneous.GetNullableInt(savedInstanceState, "editBreakScheduleIndex");
            }
        }

        internal override ActionModeEntityViewsAdapter<BreakSchedule> OnCreateActionModeAdapter()
        {
            return new BreakScheduleViewsAdapter(Activity);
        }

        private void RestoreEditDialogState(Bundle bundle)
        {
            // Edit dialog
            var editDialog = Miscellaneous.FindFragmentByTag<EditBreakScheduleDialog>(ChildFragmentManager, EditScheduleTag);
            if (editDialog != null)
            {
                editDialog.OnBreakScheduleEditComplete += OnEditScheduleComplete;
                editDialog.OnBreakScheduleEditCancel += OnEditScheduleCancel;
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            Miscellaneous.PutNullableInt(outState, "editBreakScheduleIndex", editBreakScheduleIndex);
        }

        protected override void OnCreateItemViewClick()
        {
            base.OnCreateItemViewClick();

            LaunchEditBreakScheduleDialog();
        }

        internal override void AddRange(params BreakSchedule[] schedules)
        {
            // Each schedule's Days, From and To are copied into a new AdapterItem's entity. The
            // item then goes to the AdapterItem overload of AddRange.
            foreach (var schedule in schedules)
            {
                var item = new AdapterItem<BreakSchedule>();
                item.Entity.Days = schedule.Days;
                item.Entity.From = schedule.From;
                item.Entity.To = schedule.To;

                AddRange(item);
            }
        }

        protected override void OnEntityTargeted(BreakSchedule entity, int index)
        {
            base.OnEntityTargeted(entity, index);

            // The index must be set before the dialog opens, because the
            // LaunchEditBreakScheduleDialog(BreakSchedule) overload does not set it.
            editBreakScheduleIndex = index;
            LaunchEditBreakScheduleDialog(entity);
        }

        internal void LaunchEditBreakScheduleDialog()
        {
            // Clearing the index makes completion append instead of editing the row that was last
            // targeted.
            editBreakScheduleIndex = null;
            var dialog = new EditBreakScheduleDialog();
            dialog.OnBreakScheduleEditComplete += OnEditScheduleComplete;
            dialog.OnBreakScheduleEditCancel += OnEditScheduleCancel;
            dialog.Show(ChildFragmentManager, EditScheduleTag);
        }

        internal void LaunchEditBreakScheduleDialog(BreakSchedule schedule)
        {
            var dialog = new EditBreakScheduleDialog(schedule.Days, schedule.From, schedule.To);
            dialog.OnBreakScheduleEditComplete += OnEditScheduleComplete;
            dialog.OnBreakScheduleEditCancel += OnEditScheduleCancel;
            dialog.Show(ChildFragmentManager, EditScheduleTag);
        }

        private void OnEditScheduleCancel()
        {
            // Cancel only clears the edit target; nothing in the list changes.
            editBreakScheduleIndex = null;
        }

        private void OnEditScheduleComplete(Storage.BreakSchedule.Days days, Time from, Time to)
        {
            // Example: targeting row 2 stored 2, so OK writes the new days and times into this[2],
            // refreshes row 2 and clears the index. With no index, a new item is added.
            if (editBreakScheduleIndex != null)
            {
                var index = editBreakScheduleIndex.Value;

                var schedule = this[index];
                schedule.Days = days;
                schedule.From = from;
                schedule.To = to;

                NotifyItemChanged(index);
                editBreakScheduleIndex = null;
            }
            else
            {
                var item = new AdapterItem<BreakSchedule>();
                item.Entity.Days = days;
                item.Entity.From = from;
                item.Entity.To = to;

                AddRange(item);
            }
        }

        internal override ContextualActionModeCallback OnCreateContextualActionModeCallback()
        {
            return new EditBreakSchedulesContextualActionModeCallback();
        }
    }
}
