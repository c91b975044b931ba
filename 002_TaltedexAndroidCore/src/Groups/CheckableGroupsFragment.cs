/*
 * Hosts the list of checkable groups, where action mode and a picking state exclude one another.
 * It launches the group editor either to create a group, from the add view, or to edit a targeted
 * row. The index of the row being edited is kept across the editor round trip and in saved
 * instance state. When the editor returns Ok, the group is reloaded from the repository and then
 * either updates that row or is appended, checked.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Groups
{
	public class CheckableGroupsFragment : ActionModeFragment<CheckableGroup>
	{
		private const int EditGroupRequestCode = 1;

		private CheckableGroupViewsAdapter? adapter;
		private View createGroupView;
		/// <summary>
		/// Row index that is waiting for the editor's result; null means the editor was opened to
		/// create a group. It is cleared on both Ok and cancel.
		/// </summary>
		private int? editGroupIndex;

		protected override int ViewResourceLayout => Resource.Layout.CheckableGroupsFragment;

		protected override int RecyclerViewResourceId => Resource.Id.CheckableGroupsFragmentRecyclerView;

		protected override int NoItemsViewResourceId => Resource.Id.CheckableGroupsFragmentNoGroupsView;

		protected override int? CreateItemViewResourceId => Resource.Id.CheckableGroupsFragmentAdd;

		internal override bool IsActionModeEnabled
		{
			get
			{
				return base.IsActionModeEnabled;
			}
			set
			{
				// Enabling action mode while picking throws, and disabling it is always allowed;
				// the IsPicking setter applies the mirror rule.
				if (IsPicking)
				{
					if (value)
					{
						throw new InvalidOperationException("Cannot enable action mode while in picking state.");
					}
				}
				
				base.IsActionModeEnabled = value;
			}
		}

		internal bool IsPicking
		{
			get
			{
				// Depends on OnCreateActionModeAdapter having run, because the adapter field is
				// null until then.
				return adapter!.IsPicking;
			}
			set
			{
				if (IsActionModeEnabled)
				{
					if (value)
					{
						throw new InvalidOperationException("Cannot enter picking state while action mode is enabled.");
					}
				}
				adapter!.IsPicking = value;
			}
		}

		public override void OnCreate(Bundle? savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			if (savedInstanceState is not null)
			{
				RestoreInstanceState(savedInstanceState);
			}
		}

		public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			var views = base.OnCreateView(inflater, container, savedInstanceState)!;

			// CreateItemViewResourceId is overridden above with a fixed id, so Value cannot throw
			// here.
			createGroupView = views.FindViewById(CreateItemViewResourceId!.Value)!;

			return views;
		}

		internal override ActionModeEntityViewsAdapter<CheckableGroup> OnCreateActionModeAdapter()
		{
			var adapter = new CheckableGroupViewsAdapter(Activity!);
			this.adapter = adapter;
			return adapter;
		}

		private void RestoreInstanceState(Bundle bundle)
		{
			// Restores the pending edit index, so a result that arrives after recreation still
			// targets the right row.
			editGroupIndex = Core.Miscellaneous.GetNullableInt(bundle, "editGroupIndex");
			IsPicking = bundle.GetBoolean("IsPicking");
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			Core.Miscellaneous.PutNullableInt(outState, "editGroupIndex", editGroupIndex);
			outState.PutBoolean("IsPicking", IsPicking);
		}

		internal void ShowCreateGroupView(bool show)
		{
			createGroupView.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		protected override void OnCreateItemViewClick()
		{
			base.OnCreateItemViewClick();

			LaunchEditGroupActivity();
		}

		internal override void AddRange(params CheckableGroup[] checkables)
		{
			// Builds a fresh adapter item for each input instead of adding the passed objects; the
			// Group reference is shared, not copied.
			foreach (var checkable in checkables)
			{
				var item = new AdapterItem<CheckableGroup>();
				
				item.Entity.Group = checkable.Group;
				item.Entity.IsChecked = checkable.IsChecked;
				
				AddRange(item);
			}
		}

		protected override void OnEntityTargeted(CheckableGroup entity, int index)
		{
			base.OnEntityTargeted(entity, index);

			// Records the row before launching, so OnEditGroupComplete updates that row in place
			// instead of appending a new one.
			editGroupIndex = index;

			LaunchEditGroupActivity(entity.Group.Id);
		}

		internal void LaunchEditGroupActivity()
		{
			var intent = new Intent(Activity, typeof(EditGroupActivity));
			StartActivityForResult(intent, EditGroupRequestCode);
		}

		private void LaunchEditGroupActivity(long groupId)
		{
			var intent = new Intent(Activity, typeof(EditGroupActivity));
			intent.PutExtra("groupId", groupId);
			StartActivityForResult(intent, EditGroupRequestCode);
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Any result other than Ok, including leaving without saving, counts as cancel and
			// only clears the pending index.
			if (requestCode == EditGroupRequestCode)
			{
				if (resultCode == (int)Result.Ok)
				{
					OnEditGroupComplete(data);
				}
				else
				{
					OnEditGroupCancel();
				}
			}
		}

		private void OnEditGroupComplete(Intent data)
		{
			var repository = Storage.Repository.GetInstance();
			
			// The editor returns only the saved id, so the group is read again to get the stored
			// name and contact count.
			var groupId = data.Extras!.GetLong("groupId");
			var group = repository.GetGroup(groupId);

			if (editGroupIndex is not null)
			{
				var index = editGroupIndex.Value;

				var item = this[index];
				// An edited group comes back checked, as does a newly created one in the branch
				// below.
				item.IsChecked = true;
				item.Group.Id = groupId;
				item.Group.Name = group.Name;
				item.Group.NumContacts = group.Contacts!.Length;
				
				// The fields were changed in place, so the row has to be told to rebind.
				NotifyItemChanged(index);

				editGroupIndex = null;
			}
			else
			{
				var item = new AdapterItem<CheckableGroup>();
				item.Entity.IsChecked = true;
				item.Entity.Group.Id = groupId;
				item.Entity.Group.Name = group.Name;
				item.Entity.Group.NumContacts = group.Contacts!.Length;
				
				AddRange(item);
			}
		}

		private void OnEditGroupCancel()
		{
			editGroupIndex = null;
		}

		internal override ContextualActionModeCallback OnCreateContextualActionModeCallback()
		{
			return new GroupsContextualActionModeCallback();
		}
	}
}
