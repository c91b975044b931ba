/*
 * Hosts the checkable group list in two modes. When started with a pick intent, the user checks
 * groups and Done returns their ids. Otherwise action mode is enabled, and removing items deletes
 * groups from the repository. On a first start the list is loaded from storage, with ids passed in
 * the intent pre-checked. Groups whose deletion would leave a configuration with no senders or
 * recipients are kept, and the list is then rebuilt from storage.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Ads;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Storage;
using System.Collections.Generic;
using System.Linq;

namespace Taltedex.Android.Core.Groups
{
    [Activity(Label = "@string/GroupsActivityLabel")]
    internal class GroupsActivity : AdActivity
    {
        /// <summary>
        /// This intent extra key is used both for the ids passed in to be pre-checked and for the
        /// ids returned by Done.
        /// </summary>
        internal const string PickedGroupIdsExtra = "pickedGroupIds";
        private const string DeleteExcludedGroupsAlertTag = "deleteExcludedGroupsAlert";

        private CheckableGroupsFragment checkableGroupsFragment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.GroupsActivity);

            checkableGroupsFragment = Core.Miscellaneous.FindFragmentById<CheckableGroupsFragment>(SupportFragmentManager, Resource.Id.GroupsActivityCheckableGroupsFragment);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            // Handlers are attached on every creation, including recreation. Loading from the
            // intent and the repository happens only when there is no saved state.
            checkableGroupsFragment.OnItemCountChange += OnGroupsCountChange;
            checkableGroupsFragment.OnActionModeActiveChange += OnActionModeActiveChange;
            if (savedInstanceState == null)
                InitializeInstanceState();

            if (checkableGroupsFragment.IsActionModeActive)
                checkableGroupsFragment.StartActivityActionMode();
        }

        private void InitializeInstanceState()
        {
            Intent intent = Intent;
            // Picking and action mode exclude each other, so a pick intent turns action mode off.
            bool isPicking = intent.Action == Intent.ActionPick;
            checkableGroupsFragment.IsActionModeEnabled = !isPicking;
            checkableGroupsFragment.IsPicking = isPicking;

            long[]? pickedGroupIds = null;
            if (intent.HasExtra(PickedGroupIdsExtra))
                pickedGroupIds = intent.GetLongArrayExtra(PickedGroupIdsExtra);

            Storage.Group[] groups = Repository.GetInstance().GetGroups();
            int numGroups = groups.Length;
            CheckableGroup[] checkableGroups = new CheckableGroup[numGroups];
            for (int i = 0; i < numGroups; i++)
            {
                Storage.Group group = groups[i];
                long id = group.Id.Value;
                CheckableGroup checkableGroup = new CheckableGroup();

                // This is a linear scan of the passed ids. For example, passed ids {4, 9} check
                // only the groups with ids 4 and 9, and ids matching no stored group are ignored.
                if (pickedGroupIds != null)
                    foreach (long pickedGroupId in pickedGroupIds)
                        if (pickedGroupId == id)
                        {
                            checkableGroup.IsChecked = true;
                            break;
                        }

                checkableGroup.Group.Id = id;
                checkableGroup.Group.Name = group.Name;
                checkableGroup.Group.NumContacts = group.Contacts.Length;
                checkableGroups[i] = checkableGroup;
            }

            checkableGroupsFragment.AddRange(checkableGroups);
        }

        private void OnActionModeActiveChange(bool oldValue, bool newValue)
        {
            // Only a switch to active starts the activity's action mode, and a switch to inactive
            // is ignored.
            if (newValue)
                checkableGroupsFragment.StartActivityActionMode();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.GroupsActivity, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            menu.FindItem(Resource.Id.Done).SetVisible(checkableGroupsFragment.IsPicking);
            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;

            if (itemId == Resource.Id.Add)
            {
                OnAddGroup();
                return true;
            }
            else if (itemId == Resource.Id.Done)
            {
                OnDone();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void OnAddGroup()
        {
            checkableGroupsFragment.LaunchEditGroupActivity();
        }

        private void OnGroupsCountChange(int oldCount, int newCount)
        {
            // Only a shrinking count is treated as a deletion, and a growing count is ignored.
            if (oldCount > newCount)
            {
                Repository repository = Repository.GetInstance();

                List<long> removeIds = new List<long>();
                Storage.Group[] groups = repository.GetGroups();
                int newGroupItemCount = checkableGroupsFragment.ItemCount;
                // Every stored group whose id no longer appears among the fragment's items is
                // marked for removal. For example, stored ids {1, 2, 3} with items {1, 3} give
                // {2}.
                foreach (Storage.Group group in groups)
                {
                    bool found = false;

                    long groupId = group.Id.Value;
                    for (int j = 0; j < newGroupItemCount; j++)
                    {
                        if (checkableGroupsFragment[j].Group.Id == groupId)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                        removeIds.Add(groupId);
                }

                long[] removeIdsArray = removeIds.ToArray();
                long[] finalRemoveIds = FilterDependentOnGroupIds(repository, removeIdsArray);
                // This counts the groups kept back because a configuration depends on them. One
                // kept-back group gets a message naming it, and more get a message with the count.
                int numDeletingDependentGroups = removeIdsArray.Length - finalRemoveIds.Length;

                string? deleteDependentsMessage = null;
                if (numDeletingDependentGroups == 1)
                {
                    // With exactly one group kept back, this finds the only id that is in the
                    // original list but not in the filtered one, and its name is used.
                    long groupId = removeIdsArray.Single(id => !finalRemoveIds.Contains(id));
                    Storage.Group group = groups.Single(g => g.Id == groupId);
                    deleteDependentsMessage = Resources.GetQuantityString(Resource.Plurals.DeleteGroupsExcludedMessageFormat, numDeletingDependentGroups, group.Name);
                }
                else if (numDeletingDependentGroups > 1)
                {
                    deleteDependentsMessage = Resources.GetQuantityString(Resource.Plurals.DeleteGroupsExcludedMessageFormat, numDeletingDependentGroups, numDeletingDependentGroups);
                }

                if (deleteDependentsMessage != null)
                    new ErrorAlertDialogFragment(GetString(Resource.String.DeleteGroupsExcludeTitle), deleteDependentsMessage).Show(SupportFragmentManager, DeleteExcludedGroupsAlertTag);

                // Only the filtered ids are deleted. The alert, if any, is shown first but does
                // not wait for the user.
                repository.DeleteGroups(finalRemoveIds);

                // The handler is detached around the refresh so that clearing and refilling the
                // list is not read as another deletion. The rebuilt list brings back the kept-back
                // groups and updates contact counts, but checked flags are not carried over.
                checkableGroupsFragment.OnItemCountChange -= OnGroupsCountChange;
                RefreshGroupsList(repository);
                checkableGroupsFragment.OnItemCountChange += OnGroupsCountChange;
            }
        }

        private void RefreshGroupsList(Repository repository)
        {
            checkableGroupsFragment.Clear();

            Storage.Group[] groups = repository.GetGroups();
            int numGroups = groups.Length;
            CheckableGroup[] checkableGroups = new CheckableGroup[numGroups];
            for (int i = 0; i < numGroups; i++)
            {
                Storage.Group group = groups[i];
                long groupId = group.Id.Value;
                CheckableGroup checkableGroup = new CheckableGroup();

                checkableGroup.Group.Id = groupId;
                checkableGroup.Group.Name = group.Name;
                checkableGroup.Group.NumContacts = group.Contacts.Length;
                checkableGroups[i] = checkableGroup;
            }

            checkableGroupsFragment.AddRange(checkableGroups);
        }

        /// <summary>
        /// Filters the given group Ids, keeping those whose deletion doesn't lead to leaving any 
        /// configurations with no recipients after deletion. That is those configurations that include 
        /// such groups will include other contacts to which the configuration forwards messages.
        /// </summary>
        private long[] FilterDependentOnGroupIds(Repository repository, long[] groupIds)
        {
            // For example, with ids {1, 2, 3} and a configuration whose recipients are only groups
            // 2 and 3, both 2 and 3 are kept back and {1} is returned.
            Configuration[] configurations = repository.GetConfigurations();
            // The sender side applies only when the configuration does not forward from everyone
            // and lists no sender contacts. All is true on an empty group list, but in that case
            // SelectMany adds nothing.
            var excludedFromGroupIds = 
                configurations.Where(c => !c.ForwardFromEveryone &&
                                          c.FromContacts.Length == 0 &&
                                          c.FromGroupIds.All(id => groupIds.Contains(id)))
                              .SelectMany(c => c.FromGroupIds);
            // The recipient side has no everyone flag. Any configuration with no recipient
            // contacts, whose recipient groups are all being deleted, protects those groups.
            var excludedToGroupIds =
                configurations.Where(c => c.ToContacts.Length == 0 &&
                                          c.ToGroupIds.All(id => groupIds.Contains(id)))
                              .SelectMany(c => c.ToGroupIds);
            // Both excluded sequences are deferred LINQ queries, evaluated again for each id
            // tested. The kept ids stay in their original order.
            return groupIds.Where(id => !excludedFromGroupIds.Contains(id) && !excludedToGroupIds.Contains(id)).ToArray();
        }

        private void OnDone()
        {
            Intent intent = new Intent();
            List<long> pickedGroupIds = new List<long>();
            int itemCount = checkableGroupsFragment.ItemCount;
            // Collects the checked ids in list order and returns them under the same extra key
            // with an OK result. If nothing is checked, an empty array is returned.
            for (int i = 0; i < itemCount; i++)
            {
                CheckableGroup checkableGroup = checkableGroupsFragment[i];
                if (checkableGroup.IsChecked)
                    pickedGroupIds.Add(checkableGroup.Group.Id);
            }
            intent.PutExtra(PickedGroupIdsExtra, pickedGroupIds.ToArray());

            SetResult(Result.Ok, intent);
            Finish();
        }
    }
}
