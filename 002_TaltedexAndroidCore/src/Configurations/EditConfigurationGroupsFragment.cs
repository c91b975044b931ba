/*
 * Base for configuration steps whose entries are groups, hosting a CheckableGroupsFragment child.
 * The child's create-group view is hidden, action mode is turned off, and an Edit menu item is
 * added. Edit sends the current group ids to GroupsActivity as a pick request. An Ok result
 * replaces the whole list with the returned ids, looked up in the repository. RefreshGroups
 * re-reads names and contact counts for the groups already listed.
 */
using Taltedex.Android.Core.Groups;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Taltedex.Android.Core.Storage;
using _Microsoft.Android.Resource.Designer;

namespace Taltedex.Android.Core.Configurations;

internal abstract class EditConfigurationGroupsFragment : EditConfigurationEntitiesFragment<CheckableGroupsFragment, CheckableGroup>
{
    private const int EditGroupsRequestCode = 1;

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        HasOptionsMenu = true;
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);
        // Hides the create-group view once the child reports that its own view exists.
        EntitiesFragment.OnFragmentViewCreated += () => EntitiesFragment.ShowCreateGroupView(false);
        IsActionModeEnabled = false;
    }

    protected override CheckableGroupsFragment OnCreateFragment() => new();

    public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
    {
        inflater.Inflate(Resource.Menu.ConfigurationGroupsFragment, menu);
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        if (item.ItemId == Resource.Id.Edit)
        {
            OnEditGroups();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    private void OnEditGroups()
    {
        Intent intent = new(Activity!, typeof(GroupsActivity));
        intent.SetAction("android.intent.action.PICK");
        int numItems = EntitiesFragment.ItemCount;
        // Carries the currently listed ids so the picker can start from the present selection.
        long[] pickedGroupIds = new long[numItems];
        for (int i = 0; i < numItems; i++)
        {
            CheckableGroup entity = EntitiesFragment[i];
            pickedGroupIds[i] = entity.Group.Id;
        }
        intent.PutExtra("pickedGroupIds", pickedGroupIds);
        StartActivityForResult(intent, EditGroupsRequestCode);
    }

    public override void OnActivityResult(int requestCode, int resultCode, Intent? data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        // Only an Ok result for this request code changes the list, so a cancelled pick leaves it
        // as it was.
        if (resultCode == (int)Result.Ok && requestCode == EditGroupsRequestCode)
        {
            OnEditGroupsResult(data!);
        }
    }

    private void OnEditGroupsResult(Intent data)
    {
        // Clearing first means the returned ids replace the list rather than add to it. An empty
        // array leaves the list empty.
        EntitiesFragment.Clear();
        long[] pickedGroupIds = data.GetLongArrayExtra("pickedGroupIds")!;
        int numPickedGroupIds = pickedGroupIds.Length;
        var entities = new CheckableGroup[numPickedGroupIds];
        var repository = Repository.GetInstance();
        for (var i = 0; i < numPickedGroupIds; i++)
        {
            long pickedGroupId = pickedGroupIds[i];
            Storage.Group group = repository.GetGroup(pickedGroupId);
            // The nested initializer sets properties on the Group that CheckableGroup already
            // holds; it does not assign a new one.
            var entity = new CheckableGroup
            {
                Group =
                {
                    Id = pickedGroupId,
                    Name = group.Name,
                    NumContacts = group.Contacts.Length,
                },
            };
            entities[i] = entity;
        }
        EntitiesFragment.AddRange(entities);
    }

    internal void RefreshGroups()
    {
        var numItems = EntitiesFragment.ItemCount;
        var repository = Storage.Repository.GetInstance();
        for (var i = 0; i < numItems; i++)
        {
            // Updates each listed Group in place, then one NotifyDataSetChanged redraws them all.
            var group = EntitiesFragment[i].Group;
            var repositoryGroup = repository.GetGroup(group.Id);
            group.Name = repositoryGroup.Name;
            group.NumContacts = repositoryGroup.Contacts.Length;
        }
        EntitiesFragment.NotifyDataSetChanged();
    }
}
