/*
 * Edits one stored or new configuration through a series of section fragments that share a single
 * content container and are shown one at a time. On a fresh start it reads an optional
 * configuration id from the launching intent, creates every section fragment, attaches them all
 * hidden, and loads the stored configuration into them unless permissions must be requested first.
 * On recreation it finds the same fragments again through the saved bundle and rewires their
 * events. Fragment events flow back into the activity, which relays completeness to the drawer,
 * simulation and save sections, passes counts and modes between dependent sections, and marks the
 * edit dirty. Leaving runs an exit checklist: proxy email account, then permissions, then battery
 * optimizations. Each step can pause on a dialog or system screen and resume from a stored index,
 * and at the end the configuration is saved if dirty and the activity finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Navigation;
using Taltedex.Android.Core.Ads;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.BreakSchedules;
using Taltedex.Android.Core.ContactMatches;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Groups;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Permissions;
using Taltedex.Android.Core.Preferences;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Substrings;

namespace Taltedex.Android.Core.Configurations;

[Activity(Label = "@string/EditConfigurationActivityLabel")]
internal class EditConfigurationActivity : AdActivity, IPermissionRequestsAssistable
{
    /// <summary>
    /// Fragment tag for the unsaved-changes dialog. RestoreExitRationaleDialogs uses the same tag
    /// to find the dialog after recreation, so the two must stay equal.
    /// </summary>
    const string IsDirtyConfirmAlertTag = "isDirtyConfirm";

    /// <summary>
    /// Used as the key in three places: the launching intent extra, the saved instance bundle, and
    /// the result intent built in Finish. Callers and the result reader must use the same key.
    /// </summary>
    internal const string ConfigurationIdExtra = "configurationId";

    /// <summary>
    /// Permission request codes. OnRequestPermissionsResult uses them to choose a continuation, and
    /// GetRequestPermissionRationale uses them to choose rationale text. Enter requests gate
    /// loading, navigate requests gate moving forward, and exit requests belong to the exit
    /// checklist.
    /// </summary>
    const int EnterPermissionsRequestCode = 1, NavigatePermissionsRequestCode = 2;
    const string SelectEmailServiceProviderTag = "selectEmailProvider";
    /// <summary>
    /// Codes 3, 4 and 6 come back through OnActivityResult from the preferences screen and decide
    /// which flow resumes: To Contacts navigation, To Groups navigation, or the exit checklist.
    /// Code 5 is a permission request code handled in OnRequestPermissionsResult.
    /// </summary>
    const int NavigateToContactsSelectEmailServiceProviderRequestCode = 3, NavigateToGroupsSelectEmailServiceProviderRequestCode = 4, ExitPermissionsRequestCode = 5, ExitSelectEmailServiceProviderRequestCode = 6;
    const string DisableBatteryOptmizationsTag = "disableBatteryOptimizations";
    /// <summary>
    /// Activity result code for the system battery optimization screen. Its arrival advances the
    /// exit checklist.
    /// </summary>
    const int DisableBatteryOptimizationsRequestCode = 7;

    /// <summary>
    /// Exposes the support fragment manager through the assist interface so
    /// PermissionRequestsHelper can reach it.
    /// </summary>
    AndroidX.Fragment.App.FragmentManager IPermissionRequestsAssistable.FragmentManager
    {
        get => SupportFragmentManager;
    }

    /// <summary>
    /// selectEmailServiceProviderRequestCode records which flow the email provider dialog will
    /// resume, because the dialog's positive handler takes no arguments. onExitChecklistItemsIndex
    /// is null when no exit is in progress; otherwise it holds the index of the checklist step now
    /// running. Both are saved so a pending step survives recreation.
    /// </summary>
    int? selectEmailServiceProviderRequestCode, onExitChecklistItemsIndex;
    /// <summary>
    /// Ordered exit steps. Each step returns true when it started something asynchronous (a dialog,
    /// a permission request or a settings screen), and the chain then waits for that result. It
    /// returns false when nothing was needed, so PerformNextOnExitChecklistItem moves straight on.
    /// </summary>
    System.Func<bool>[] onExitChecklistItems;
    PermissionRequestsHelper permissionRequestsHelper;

    DrawerLayout drawerLayoutView;
    NavigationView drawerNavigationView;
    /// <summary>
    /// FindViewById returns null when the current layout has no drawer layout view. Every
    /// drawer-specific call (toggle setup, closing, configuration change, options item) is guarded
    /// by this property.
    /// </summary>
    bool IsDrawerFunctionalityAvailable => drawerLayoutView != null;
    RecyclerView drawerSectionsRecyclerView;
    EditConfigurationDrawerAdapter drawerSectionsAdapter;
    ActionBarDrawerToggle drawerToggle;
    EditConfigurationNameFragment nameFragment;
    EditConfigurationActionsFragment actionsFragment;
    EditConfigurationIncomingSubscriptionsFragment incomingSubscriptionsFragment;
    EditConfigurationScopeFragment scopeFragment;
    EditConfigurationFromContactsFragment fromContactsFragment;
    EditConfigurationFromGroupsFragment fromGroupsFragment;
    EditConfigurationContactMatchesFragment contactMatchesFragment;
    EditConfigurationToSenderFragment toSenderFragment;
    EditConfigurationToContactsFragment toContactsFragment;
    EditConfigurationToGroupsFragment toGroupsFragment;
    EditConfigurationOutgoingSubscriptionFragment outgoingSubscriptionFragment;
    EditConfigurationStaticContentFragment staticContentFragment;
    EditConfigurationDynamicContentFragment dynamicContentFragment;
    EditConfigurationCallNotificationContentFragment callNotificationContentFragment;
    EditConfigurationAppendFragment appendFragment;
    EditConfigurationBreaksFragment breaksFragment;
    EditConfigurationSimulationFragment simulationFragment;
    EditConfigurationSaveFragment saveFragment;
    /// <summary>
    /// Section currently shown. Its integer value also serves as the drawer item index, and it is
    /// saved as an int across recreation.
    /// </summary>
    ConfigurationSection showingSection;
    Storage.Repository repository;
    /// <summary>
    /// Set by every user-change handler and cleared after loading. OnBackPressed uses it to decide
    /// whether to ask for confirmation, and the exit checklist uses it to decide whether to write
    /// to the repository.
    /// </summary>
    bool isDirty;
    /// <summary>
    /// Null for a configuration that has not been stored yet. When set, it drives loading,
    /// enter-permission checks, and the result reported by Finish.
    /// </summary>
    long? configurationId;

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The layout must be set before the FindViewById calls below. On layouts without a drawer,
        // those lookups return null for the drawer views.
        SetContentView(Resource.Layout.EditConfigurationActivity);
        repository = Storage.Repository.GetInstance();
        permissionRequestsHelper = new PermissionRequestsHelper(this, this);
        // Builds the checklist delegates early so the array exists before any exit flow or
        // restored checklist index can reach it.
        InitializeOnExitItems();
        drawerLayoutView = FindViewById<DrawerLayout>(Resource.Id.EditConfigurationDrawerLayoutView);
        drawerSectionsRecyclerView = FindViewById<RecyclerView>(Resource.Id.EditConfigurationNavigationRecyclerView);
        // The adapter is only created here. It is attached to the RecyclerView and its click event
        // hooked in OnPostCreate, before any NavigateTo call selects an item in it.
        drawerSectionsAdapter = new EditConfigurationDrawerAdapter(this);
        if (IsDrawerFunctionalityAvailable)
        {
            InitializeDrawerFunctionality();
        }
    }

    void InitializeOnExitItems()
    {
        onExitChecklistItems = new System.Func<bool>[]
        {
            OnExitCheckProxyEmailAccount,
            OnExitCheckPermissions,
            CheckBatteryOptimizations
        };
    }

    void InitializeDrawerFunctionality()
    {
        drawerNavigationView = FindViewById<NavigationView>(Resource.Id.EditConfiguratioNavigationView);
        // The toggle links the action bar home button to the drawer. The two string resources are
        // the accessibility descriptions for opening and closing.
        drawerToggle = new ActionBarDrawerToggle(this, drawerLayoutView, Resource.String.EditConfigurationOpenDrawerLabel, Resource.String.EditConfigurationCloseDrawerLabel);
        SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        SupportActionBar.SetHomeButtonEnabled(true);
        drawerLayoutView.AddDrawerListener(drawerToggle);
        // Aligns the toggle's indicator with the drawer's current open or closed state. Without
        // it, the icon can show the wrong state after recreation.
        drawerToggle.SyncState();
    }

    protected override void OnPostCreate(Bundle? savedInstanceState)
    {
        base.OnPostCreate(savedInstanceState);
        // The adapter and its click handler are attached before either branch below, because both
        // branches end in NavigateTo, which selects a drawer item.
        drawerSectionsRecyclerView.HasFixedSize = true;
        drawerSectionsRecyclerView.SetAdapter(drawerSectionsAdapter);
        drawerSectionsAdapter.OnEntityTargeted += OnDrawerItemClick;
        // A null bundle means a fresh start, and the fragments must be built. Otherwise the
        // fragment manager has already recreated them and they only need to be looked up again.
        if (savedInstanceState == null)
        {
            InitializeInstanceState();
        }
        else
        {
            RestoreInstanceState(savedInstanceState);
        }
    }

    void RestoreInstanceState(Bundle bundle)
    {
        // Keys are the field names, matching those written in OnSaveInstanceState. Renaming a
        // field changes its key on both sides together.
        selectEmailServiceProviderRequestCode = bundle.GetNullableInt(nameof(selectEmailServiceProviderRequestCode));
        onExitChecklistItemsIndex = bundle.GetNullableInt(nameof(onExitChecklistItemsIndex));
        // The null-forgiving operator relies on the bundle having been written by
        // OnSaveInstanceState, which always stores this sub-bundle.
        Bundle permissionRequestsBundle = bundle.GetBundle(nameof(permissionRequestsHelper))!;
        permissionRequestsHelper.RestoreInstanceState(permissionRequestsBundle);
        configurationId = bundle.GetNullableLong(ConfigurationIdExtra);
        // Restored before RestoreFragments and RestoreActionMode, because RestoreActionMode looks
        // up the showing section's fragment by its tag.
        showingSection = (ConfigurationSection)bundle.GetInt(nameof(showingSection));
        // The fragments must be back in their fields before SubscribeFragmentEvents runs. C# event
        // subscriptions are not carried across recreation, so they are made again on the restored
        // instances.
        RestoreFragments(bundle);
        RestoreActionMode();
        SubscribeFragmentEvents();
        Bundle drawerSectionsBundle = bundle.GetBundle(nameof(drawerSectionsAdapter))!;
        drawerSectionsAdapter.OnRestoreInstanceState(drawerSectionsBundle);
        // Read after all other restoring so that nothing above can leave a stale value. NavigateTo
        // then re-hides every fragment and shows the saved section.
        isDirty = bundle.GetBoolean(nameof(isDirty));
        NavigateTo(showingSection);
        // The fragment manager brings back dialogs that were showing, but subscriptions made on
        // the old instances do not carry over. Each dialog is found by its show tag and its
        // handlers are reattached, so a pending exit or navigation step can still continue.
        RestoreExitRationaleDialogs();
    }

    void RestoreExitRationaleDialogs()
    {
        ConfirmAlertDialogFragment? dirtyDialog = SupportFragmentManager.FindFragmentByTag<ConfirmAlertDialogFragment>(IsDirtyConfirmAlertTag);
        if (dirtyDialog != null)
        {
            dirtyDialog.OnPositiveClick += OnIsDirtyConfirmPositiveClick;
            dirtyDialog.OnNegativeClick += OnIsDirtyConfirmNegativeClick;
        }
        ErrorAlertDialogFragment? emailServiceProviderNeededDialog = SupportFragmentManager.FindFragmentByTag<ErrorAlertDialogFragment>(SelectEmailServiceProviderTag);
        if (emailServiceProviderNeededDialog != null)
        {
            // The positive handler reads selectEmailServiceProviderRequestCode, which was restored
            // above, to know which flow to resume.
            emailServiceProviderNeededDialog.OnPositiveClick += OnEmailServiceProviderNeededConfirmPositive;
        }
        ErrorAlertDialogFragment? disableBatteryOptimizationsDialog = SupportFragmentManager.FindFragmentByTag<ErrorAlertDialogFragment>(DisableBatteryOptmizationsTag);
        if (disableBatteryOptimizationsDialog != null)
        {
            disableBatteryOptimizationsDialog.OnPositiveClick += OnDisableBatteryOptimizationConfirmPositive;
        }
    }

    void InitializeInstanceState()
    {
        // Must run first, because SetFragmentsConfigurationId and InitializeFragments both depend
        // on configurationId.
        SetConfigurationId();
        InstantiateFragments();
        // Subscribing before attaching and loading means the fragments' change and completeness
        // events raised during loading reach the drawer, simulation and save sections.
        SubscribeFragmentEvents();
        SetFragmentsConfigurationId();
        AttachFragments();
        InitializeFragments();
        // Loading may raise the change events wired above, which set isDirty. It is cleared here
        // so that simply opening an existing configuration does not count as an edit.
        isDirty = false;
        // A fresh start always opens on the first section, whatever the configuration.
        NavigateTo(ConfigurationSection.Name);
    }

    void SetConfigurationId()
    {
        Intent intent = base.Intent!;
        // The drawer adapter is initialised only on a fresh start. After recreation it restores
        // its own state through OnRestoreInstanceState instead.
        drawerSectionsAdapter.Initialize(true);
        // -1 is the "no id" default. A launching intent without the extra, or with the value -1,
        // leaves configurationId null and the activity edits a new configuration.
        long id = intent.GetLongExtra(ConfigurationIdExtra, -1);
        if (id != -1)
        {
            configurationId = id;
        }
    }

    void InstantiateFragments()
    {
        // One instance per section. These exact instances are added to the manager and later saved
        // and restored by reference.
        nameFragment = new EditConfigurationNameFragment();
        actionsFragment = new EditConfigurationActionsFragment();
        incomingSubscriptionsFragment = new EditConfigurationIncomingSubscriptionsFragment();
        scopeFragment = new EditConfigurationScopeFragment();
        fromContactsFragment = new EditConfigurationFromContactsFragment();
        fromGroupsFragment = new EditConfigurationFromGroupsFragment();
        contactMatchesFragment = new EditConfigurationContactMatchesFragment();
        toSenderFragment = new EditConfigurationToSenderFragment();
        toContactsFragment = new EditConfigurationToContactsFragment();
        toGroupsFragment = new EditConfigurationToGroupsFragment();
        outgoingSubscriptionFragment = new EditConfigurationOutgoingSubscriptionFragment();
        staticContentFragment = new EditConfigurationStaticContentFragment();
        dynamicContentFragment = new EditConfigurationDynamicContentFragment();
        callNotificationContentFragment = new EditConfigurationCallNotificationContentFragment();
        appendFragment = new EditConfigurationAppendFragment();
        breaksFragment = new EditConfigurationBreaksFragment();
        simulationFragment = new EditConfigurationSimulationFragment();
        saveFragment = new EditConfigurationSaveFragment();
    }

    void SetFragmentsConfigurationId()
    {
        // For a new configuration this is skipped, and each fragment keeps whatever
        // ConfigurationId it starts with.
        if (configurationId.HasValue)
        {
            long id = configurationId.Value;
            nameFragment.ConfigurationId = id;
            actionsFragment.ConfigurationId = id;
            incomingSubscriptionsFragment.ConfigurationId = id;
            scopeFragment.ConfigurationId = id;
            fromContactsFragment.ConfigurationId = id;
            fromGroupsFragment.ConfigurationId = id;
            contactMatchesFragment.ConfigurationId = id;
            toSenderFragment.ConfigurationId = id;
            toContactsFragment.ConfigurationId = id;
            toGroupsFragment.ConfigurationId = id;
            outgoingSubscriptionFragment.ConfigurationId = id;
            staticContentFragment.ConfigurationId = id;
            dynamicContentFragment.ConfigurationId = id;
            callNotificationContentFragment.ConfigurationId = id;
            appendFragment.ConfigurationId = id;
            breaksFragment.ConfigurationId = id;
            simulationFragment.ConfigurationId = id;
            saveFragment.ConfigurationId = id;
        }
    }

    /// <summary>
    /// Adds every section fragment to the same container, tagged with its section enum name.
    /// GetConfigurationSectionFragment and NavigateTo find fragments by these tags, so each tag
    /// must equal the enum value's name. The append fragment is tagged with the SenderInfo section.
    /// </summary>
    void AttachFragments()
    {
        using AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
        int frameLayoutResource = Resource.Id.EditConfigurationContentView;
        transaction.Add(frameLayoutResource, saveFragment, nameof(ConfigurationSection.Save));
        transaction.Add(frameLayoutResource, simulationFragment, nameof(ConfigurationSection.Simulation));
        transaction.Add(frameLayoutResource, nameFragment, nameof(ConfigurationSection.Name));
        transaction.Add(frameLayoutResource, actionsFragment, nameof(ConfigurationSection.Actions));
        transaction.Add(frameLayoutResource, incomingSubscriptionsFragment, nameof(ConfigurationSection.IncomingSubscriptions));
        transaction.Add(frameLayoutResource, scopeFragment, nameof(ConfigurationSection.Scope));
        transaction.Add(frameLayoutResource, fromContactsFragment, nameof(ConfigurationSection.FromContacts));
        transaction.Add(frameLayoutResource, fromGroupsFragment, nameof(ConfigurationSection.FromGroups));
        transaction.Add(frameLayoutResource, contactMatchesFragment, nameof(ConfigurationSection.ContactMatches));
        transaction.Add(frameLayoutResource, toSenderFragment, nameof(ConfigurationSection.ToSender));
        transaction.Add(frameLayoutResource, toContactsFragment, nameof(ConfigurationSection.ToContacts));
        transaction.Add(frameLayoutResource, toGroupsFragment, nameof(ConfigurationSection.ToGroups));
        transaction.Add(frameLayoutResource, outgoingSubscriptionFragment, nameof(ConfigurationSection.OutgoingSubscription));
        transaction.Add(frameLayoutResource, staticContentFragment, nameof(ConfigurationSection.StaticContent));
        transaction.Add(frameLayoutResource, dynamicContentFragment, nameof(ConfigurationSection.DynamicContent));
        transaction.Add(frameLayoutResource, callNotificationContentFragment, nameof(ConfigurationSection.CallNotificationContent));
        transaction.Add(frameLayoutResource, appendFragment, nameof(ConfigurationSection.SenderInfo));
        transaction.Add(frameLayoutResource, breaksFragment, nameof(ConfigurationSection.Breaks));
        // Hiding in the same transaction means none of the stacked fragments is visible until
        // NavigateTo shows one.
        HideAllFragments(transaction);
        // CommitNow applies the transaction at once, so the tag lookups made by NavigateTo later
        // in InitializeInstanceState already find the fragments.
        transaction.CommitNow();
    }

    void InitializeFragments()
    {
        // Only an existing configuration is loaded. If enter permissions are missing and a request
        // is started, loading is deferred to OnEnterPermissionsResult, which populates the
        // fragments only when everything is granted.
        if (configurationId.HasValue && !OnEnterCheckPermissions())
        {
            PopulateFragments();
        }
    }

    void PopulateFragments()
    {
        // Callers reach this only with an id set: InitializeFragments checks HasValue, and the
        // enter-permission result follows a request made only for an existing id.
        long id = configurationId!.Value;
        Storage.Configuration configuration = repository.GetConfiguration(id);
        nameFragment.LoadResult(configuration.Name);
        EditConfigurationActionsFragment.Result actionsResult = new EditConfigurationActionsFragment.Result();
        actionsResult.FromStorage(configuration.Targets);
        actionsFragment.LoadResult(actionsResult);
        incomingSubscriptionsFragment.LoadResult(configuration.IncomingSubscriptionIds);
        scopeFragment.LoadResult(configuration.ForwardFromEveryone);
        InitializeFromContacts(configuration);
        // Stored configurations hold only group ids. Each group is read from the repository to
        // fill the display name and member count. For example, ids [5, 9] produce two checkable
        // groups, each with NumContacts equal to its stored group's contact count.
        long[] fromGroupIds = configuration.FromGroupIds;
        int groupsCount = fromGroupIds.Length;
        CheckableGroup[] fromGroups = new CheckableGroup[groupsCount];
        for (int index = 0; index < groupsCount; index++)
        {
            long groupId = fromGroupIds[index];
            Storage.Group group = repository.GetGroup(groupId);
            CheckableGroup checkableGroup = new CheckableGroup();
            checkableGroup.Group.Id = groupId;
            checkableGroup.Group.Name = group.Name;
            checkableGroup.Group.NumContacts = group.Contacts.Length;
            fromGroups[index] = checkableGroup;
        }
        fromGroupsFragment.LoadResult(fromGroups);
        // Each stored contact match is converted into the UI model through FromStorage, keeping
        // the stored order index for index.
        Storage.ContactMatch[] storageContactMatches = configuration.ContactMatches;
        int contactMatchesCount = storageContactMatches.Length;
        ContactMatches.ContactMatch[] contactMatches = new ContactMatches.ContactMatch[contactMatchesCount];
        for (int index = 0; index < contactMatchesCount; index++)
        {
            Storage.ContactMatch storageContactMatch = storageContactMatches[index];
            ContactMatches.ContactMatch contactMatch = new ContactMatches.ContactMatch();
            contactMatch.FromStorage(storageContactMatch);
            contactMatches[index] = contactMatch;
        }
        contactMatchesFragment.LoadResult(contactMatches);
        toSenderFragment.LoadResult(configuration.BounceToSender);
        InitializeToContacts(configuration);
        // Same group lookup as for the from groups, applied to the recipient groups.
        long[] toGroupIds = configuration.ToGroupIds;
        int toGroupsCount = toGroupIds.Length;
        CheckableGroup[] toGroups = new CheckableGroup[toGroupsCount];
        for (int index = 0; index < toGroupsCount; index++)
        {
            long groupId = toGroupIds[index];
            Storage.Group group = repository.GetGroup(groupId);
            CheckableGroup checkableGroup = new CheckableGroup();
            checkableGroup.Group.Id = groupId;
            checkableGroup.Group.Name = group.Name;
            checkableGroup.Group.NumContacts = group.Contacts.Length;
            toGroups[index] = checkableGroup;
        }
        toGroupsFragment.LoadResult(toGroups);
        outgoingSubscriptionFragment.LoadResult(configuration.OutgoingSubscriptionId);
        staticContentFragment.LoadResult(configuration.FixedMessage);
        // Substrings are converted in stored order. The dynamic content fragment receives them in
        // that order, which matters because it raises a rearranged event when the order changes.
        Storage.Substring[] storageSubstrings = configuration.Substrings;
        int storageSubstringsCount = storageSubstrings.Length;
        Substrings.Substring[] substrings = new Substrings.Substring[storageSubstringsCount];
        for (int index = 0; index < storageSubstringsCount; index++)
        {
            Storage.Substring storageSubstring = storageSubstrings[index];
            Substrings.Substring substring = new Substrings.Substring();
            substring.FromStorage(storageSubstring);
            substrings[index] = substring;
        }
        dynamicContentFragment.LoadResult(substrings);
        callNotificationContentFragment.LoadResult(configuration.CallNotificationContent);
        EditConfigurationAppendFragment.Result appendResult = new EditConfigurationAppendFragment.Result();
        appendResult.FromStorage(configuration.SenderInfoToAppend);
        appendFragment.LoadResult(appendResult);
        // Break schedules are converted one to one. An empty stored array gives an empty list in
        // the fragment.
        Storage.BreakSchedule[] storageBreakSchedules = configuration.BreakSchedules;
        int breaksCount = storageBreakSchedules.Length;
        BreakSchedules.BreakSchedule[] breakSchedules = new BreakSchedules.BreakSchedule[breaksCount];
        for (int index = 0; index < breaksCount; index++)
        {
            Storage.BreakSchedule storageBreakSchedule = storageBreakSchedules[index];
            BreakSchedules.BreakSchedule breakSchedule = new BreakSchedules.BreakSchedule();
            breakSchedule.FromStorage(storageBreakSchedule);
            breakSchedules[index] = breakSchedule;
        }
        breaksFragment.LoadResult(breakSchedules);
    }

    /// <summary>
    /// Converts stored sender contacts into UI contacts in the same order. An empty stored array
    /// loads an empty list.
    /// </summary>
    void InitializeFromContacts(Storage.Configuration configuration)
    {
        Storage.Contact[] storageContacts = configuration.FromContacts;
        int contactsCount = storageContacts.Length;
        Contacts.Contact[] contacts = new Contacts.Contact[contactsCount];
        for (int index = 0; index < contactsCount; index++)
        {
            Contacts.Contact contact = new Contacts.Contact();
            Storage.Contact storageContact = storageContacts[index];
            contact.FromStorage(storageContact);
            contacts[index] = contact;
        }
        fromContactsFragment.LoadResult(contacts);
    }

    /// <summary>
    /// Mirror of InitializeFromContacts for the recipient contacts, feeding the To Contacts
    /// fragment.
    /// </summary>
    void InitializeToContacts(Storage.Configuration configuration)
    {
        Storage.Contact[] storageContacts = configuration.ToContacts;
        int contactsCount = storageContacts.Length;
        Contacts.Contact[] contacts = new Contacts.Contact[contactsCount];
        for (int index = 0; index < contactsCount; index++)
        {
            Contacts.Contact contact = new Contacts.Contact();
            Storage.Contact storageContact = storageContacts[index];
            contact.FromStorage(storageContact);
            contacts[index] = contact;
        }
        toContactsFragment.LoadResult(contacts);
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
    {
        // Each permission request code from this activity has its own continuation. Any other code
        // falls through to the base class.
        if (requestCode == EnterPermissionsRequestCode)
        {
            OnEnterPermissionsResult(grantResults);
        }
        else if (requestCode == NavigatePermissionsRequestCode)
        {
            OnNavigatePermissionsResult();
        }
        else if (requestCode == ExitPermissionsRequestCode)
        {
            OnExitPermissionsResult(permissions, grantResults);
        }
        else
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }

    void OnEnterPermissionsResult(Permission[] grantResults)
    {
        // An empty result array comes back when the request is interrupted. It is treated like a
        // denial: the activity finishes without loading anything.
        if (grantResults.Length == 0)
        {
            Finish();
            return;
        }
        // Every requested permission must be granted. A single denial finishes the activity, and
        // Finish still reports the existing configuration id as an Ok result.
        foreach (Permission grantResult in grantResults)
        {
            if (grantResult != Permission.Granted)
            {
                Finish();
                return;
            }
        }
        PopulateFragments();
        // Population raises change events that set isDirty. Clearing it keeps a freshly loaded
        // configuration from counting as edited.
        isDirty = false;
        // Both notifications are dismissed once the grant succeeds, whichever of the two
        // permissions was actually requested.
        NotificationsManager notificationsManager = new NotificationsManager(this);
        notificationsManager.DismissReadContactsPermissionNeededNotification();
        notificationsManager.DismissReadPhoneStatePermissionNeededNotification();
    }

    protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent? data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        // The result code is ignored. Each continuation rechecks the current state, so backing out
        // of the settings screen still advances the checklist.
        if (requestCode == DisableBatteryOptimizationsRequestCode)
        {
            OnDisableBatteryOptimizationsResult();
        }
        if (requestCode == NavigateToContactsSelectEmailServiceProviderRequestCode)
        {
            // The stored code is cleared before continuing so that a later dialog in the same flow
            // can set it again.
            selectEmailServiceProviderRequestCode = null;
            OnNavigateToContactsSelectEmailServiceProviderResult();
        }
        else if (requestCode == NavigateToGroupsSelectEmailServiceProviderRequestCode)
        {
            selectEmailServiceProviderRequestCode = null;
            OnNavigateToGroupsSelectEmailServiceProviderResult();
        }
        else if (requestCode == ExitSelectEmailServiceProviderRequestCode)
        {
            selectEmailServiceProviderRequestCode = null;
            OnExitSelectEmailServiceProviderResult();
        }
    }

    void RestoreFragments(Bundle bundle)
    {
        // Looks up each fragment by the key SaveFragmentsInstanceState stored under the section's
        // enum name. The null-forgiving operators assume every key was saved.
        nameFragment = SupportFragmentManager.GetFragment<EditConfigurationNameFragment>(bundle, ConfigurationSection.Name.ToString())!;
        actionsFragment = SupportFragmentManager.GetFragment<EditConfigurationActionsFragment>(bundle, ConfigurationSection.Actions.ToString())!;
        incomingSubscriptionsFragment = SupportFragmentManager.GetFragment<EditConfigurationIncomingSubscriptionsFragment>(bundle, ConfigurationSection.IncomingSubscriptions.ToString())!;
        scopeFragment = SupportFragmentManager.GetFragment<EditConfigurationScopeFragment>(bundle, ConfigurationSection.Scope.ToString())!;
        fromContactsFragment = SupportFragmentManager.GetFragment<EditConfigurationFromContactsFragment>(bundle, ConfigurationSection.FromContacts.ToString())!;
        fromGroupsFragment = SupportFragmentManager.GetFragment<EditConfigurationFromGroupsFragment>(bundle, ConfigurationSection.FromGroups.ToString())!;
        contactMatchesFragment = SupportFragmentManager.GetFragment<EditConfigurationContactMatchesFragment>(bundle, ConfigurationSection.ContactMatches.ToString())!;
        toSenderFragment = SupportFragmentManager.GetFragment<EditConfigurationToSenderFragment>(bundle, ConfigurationSection.ToSender.ToString())!;
        toContactsFragment = SupportFragmentManager.GetFragment<EditConfigurationToContactsFragment>(bundle, ConfigurationSection.ToContacts.ToString())!;
        toGroupsFragment = SupportFragmentManager.GetFragment<EditConfigurationToGroupsFragment>(bundle, ConfigurationSection.ToGroups.ToString())!;
        outgoingSubscriptionFragment = SupportFragmentManager.GetFragment<EditConfigurationOutgoingSubscriptionFragment>(bundle, ConfigurationSection.OutgoingSubscription.ToString())!;
        staticContentFragment = SupportFragmentManager.GetFragment<EditConfigurationStaticContentFragment>(bundle, ConfigurationSection.StaticContent.ToString())!;
        dynamicContentFragment = SupportFragmentManager.GetFragment<EditConfigurationDynamicContentFragment>(bundle, ConfigurationSection.DynamicContent.ToString())!;
        callNotificationContentFragment = SupportFragmentManager.GetFragment<EditConfigurationCallNotificationContentFragment>(bundle, ConfigurationSection.CallNotificationContent.ToString())!;
        appendFragment = SupportFragmentManager.GetFragment<EditConfigurationAppendFragment>(bundle, ConfigurationSection.SenderInfo.ToString())!;
        breaksFragment = SupportFragmentManager.GetFragment<EditConfigurationBreaksFragment>(bundle, ConfigurationSection.Breaks.ToString())!;
        simulationFragment = SupportFragmentManager.GetFragment<EditConfigurationSimulationFragment>(bundle, ConfigurationSection.Simulation.ToString())!;
        saveFragment = SupportFragmentManager.GetFragment<EditConfigurationSaveFragment>(bundle, ConfigurationSection.Save.ToString())!;
    }

    void RestoreActionMode()
    {
        // Only list-based sections have an action mode. If the section that was showing had one
        // active, it is started again at activity level, because the activity's action mode does
        // not survive recreation.
        EditConfigurationItemFragment fragment = GetShowingConfigurationSectionFragment()!;
        if (fragment == fromContactsFragment)
        {
            RestoreFragmentActionMode(fromContactsFragment);
        }
        else if (fragment == fromGroupsFragment)
        {
            RestoreFragmentActionMode(fromGroupsFragment);
        }
        else if (fragment == contactMatchesFragment)
        {
            RestoreFragmentActionMode(contactMatchesFragment);
        }
        else if (fragment == toContactsFragment)
        {
            RestoreFragmentActionMode(toContactsFragment);
        }
        else if (fragment == toGroupsFragment)
        {
            RestoreFragmentActionMode(toGroupsFragment);
        }
        else if (fragment == dynamicContentFragment)
        {
            RestoreFragmentActionMode(dynamicContentFragment);
        }
        else if (fragment == breaksFragment)
        {
            RestoreFragmentActionMode(breaksFragment);
        }
    }

    /// <summary>
    /// Shared by every list section. The fragment keeps IsActionModeActive itself, and
    /// StartActivityActionMode brings the activity-level mode back only when that flag is set.
    /// </summary>
    void RestoreFragmentActionMode<F, E>(EditConfigurationEntitiesFragment<F, E> fragment) where F : Taltedex.Android.Core.ActionMode.ActionModeFragment<E> where E : Recycling.BundleableEntity, new()
    {
        if (fragment.IsActionModeActive)
        {
            fragment.StartActivityActionMode();
        }
    }

    protected override void OnSaveInstanceState(Bundle outState)
    {
        // Every key written here is read back in RestoreInstanceState under the same name. The
        // nullable helpers keep null distinct from zero for the request code, checklist index and
        // id.
        base.OnSaveInstanceState(outState);
        outState.PutNullableInt(nameof(selectEmailServiceProviderRequestCode), selectEmailServiceProviderRequestCode);
        outState.PutNullableInt(nameof(onExitChecklistItemsIndex), onExitChecklistItemsIndex);
        Bundle bundle = permissionRequestsHelper.OnSaveInstanceState();
        outState.PutBundle(nameof(permissionRequestsHelper), bundle);
        outState.PutNullableLong(ConfigurationIdExtra, configurationId);
        outState.PutInt(nameof(showingSection), (int)showingSection);
        // Saves fragment references so that RestoreFragments can get the same recreated instances
        // back into the typed fields.
        SaveFragmentsInstanceState(outState);
        Bundle drawerSectionsBundle = drawerSectionsAdapter.OnSaveInstanceState();
        outState.PutBundle(nameof(drawerSectionsAdapter), drawerSectionsBundle);
        outState.PutBoolean(nameof(isDirty), isDirty);
    }

    void SaveFragmentsInstanceState(Bundle outState)
    {
        // PutFragment stores a reference the fragment manager can resolve after recreation, not
        // the fragment's contents. Each key is the enum name, as in RestoreFragments.
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.Name.ToString(), nameFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.Actions.ToString(), actionsFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.IncomingSubscriptions.ToString(), incomingSubscriptionsFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.Scope.ToString(), scopeFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.FromContacts.ToString(), fromContactsFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.FromGroups.ToString(), fromGroupsFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.ContactMatches.ToString(), contactMatchesFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.ToSender.ToString(), toSenderFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.ToContacts.ToString(), toContactsFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.ToGroups.ToString(), toGroupsFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.OutgoingSubscription.ToString(), outgoingSubscriptionFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.StaticContent.ToString(), staticContentFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.DynamicContent.ToString(), dynamicContentFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.CallNotificationContent.ToString(), callNotificationContentFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.SenderInfo.ToString(), appendFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.Breaks.ToString(), breaksFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.Simulation.ToString(), simulationFragment);
        SupportFragmentManager.PutFragment(outState, ConfigurationSection.Save.ToString(), saveFragment);
    }

    /// <summary>
    /// Called exactly once per activity instance, from both the fresh and restored paths. Calling
    /// it again would double every handler. Completeness events feed the drawer, simulation and
    /// save sections; content events set isDirty; count and mode events feed dependent sections;
    /// back and done events drive navigation.
    /// </summary>
    void SubscribeFragmentEvents()
    {
        nameFragment.OnIsCompleteChange += OnNameIsCompleteChange;
        nameFragment.OnNameChange += OnNameChange;
        actionsFragment.OnIsCompleteChange += OnActionsIsCompleteChange;
        // All three action toggles share one handler, because it recomputes the whole actions mode
        // from the current flags.
        actionsFragment.OnIsSmsSelectedChange += OnActionsActionSelectedChange;
        actionsFragment.OnIsMmsSelectedChange += OnActionsActionSelectedChange;
        actionsFragment.OnIsCallsSelectedChange += OnActionsActionSelectedChange;
        incomingSubscriptionsFragment.OnIsCompleteChange += OnIncomingSubscriptionsIsCompleteChange;
        incomingSubscriptionsFragment.OnPermissionsUnlocked += OnIncomingSubscriptionsPermissionsUnlocked;
        incomingSubscriptionsFragment.OnSubscriptionsChange += OnIncomingSubscriptionsChange;
        scopeFragment.OnIsEveryoneSelectedChange += OnScopeIsEveryoneSelectedChange;
        fromContactsFragment.OnIsCompleteChange += OnFromContactsIsCompleteChange;
        fromContactsFragment.OnItemCountChange += OnFromContactsCountChange;
        fromContactsFragment.OnEntityChange += OnFromContactChange;
        fromContactsFragment.OnActionModeActiveChange += OnActionModeActiveChange;
        fromGroupsFragment.OnIsCompleteChange += OnFromGroupsIsCompleteChange;
        fromGroupsFragment.OnItemCountChange += OnFromGroupsCountChange;
        fromGroupsFragment.OnEntityChange += OnFromGroupChange;
        fromGroupsFragment.OnActionModeActiveChange += OnActionModeActiveChange;
        contactMatchesFragment.OnIsCompleteChange += OnContactMatchesIsCompleteChange;
        contactMatchesFragment.OnItemCountChange += OnContactMatchesCountChange;
        contactMatchesFragment.OnEntityChange += OnContactMatchChange;
        contactMatchesFragment.OnActionModeActiveChange += OnActionModeActiveChange;
        toSenderFragment.OnIsPositiveSelectedChange += OnToSenderIsPositiveSelectedChange;
        toContactsFragment.OnIsCompleteChange += OnToContactsIsCompleteChange;
        toContactsFragment.OnItemCountChange += OnToContactsCountChange;
        toContactsFragment.OnEntityChange += OnToContactChange;
        toContactsFragment.OnActionModeActiveChange += OnActionModeActiveChange;
        toGroupsFragment.OnIsCompleteChange += OnToGroupsIsCompleteChange;
        toGroupsFragment.OnItemCountChange += OnToGroupsCountChange;
        toGroupsFragment.OnEntityChange += OnToGroupChange;
        toGroupsFragment.OnActionModeActiveChange += OnActionModeActiveChange;
        outgoingSubscriptionFragment.OnIsCompleteChange += OnOutgoingSubscriptionIsCompleteChange;
        outgoingSubscriptionFragment.OnPermissionsUnlocked += OnOutgoingSubscriptionPermissionsUnlocked;
        outgoingSubscriptionFragment.OnSubscriptionChange += OnOutgoingSubscriptionChange;
        staticContentFragment.OnIsStaticSelectedChange += OnStaticContentStaticSelectedChange;
        staticContentFragment.OnStaticContentChange += OnStaticContentChange;
        staticContentFragment.OnIsCompleteChange += OnStaticContentIsCompleteChange;
        dynamicContentFragment.OnItemCountChange += OnDynamicContentCountChange;
        dynamicContentFragment.OnEntityChange += OnDynamicContentChange;
        dynamicContentFragment.OnSubstringsRearranged += OnDynamicContentSubstringsRearranged;
        dynamicContentFragment.OnIsCompleteChange += OnDynamicContentIsCompleteChange;
        dynamicContentFragment.OnActionModeActiveChange += OnActionModeActiveChange;
        callNotificationContentFragment.OnIsCompleteChange += OnCallNotificationContentIsCompleteChange;
        callNotificationContentFragment.OnContentChange += OnCallNotificationContentChange;
        appendFragment.OnAppendNameChange += OnAppendNameChange;
        appendFragment.OnAppendPhoneChange += OnAppendPhoneChange;
        breaksFragment.OnItemCountChange += OnBreaksCountChange;
        breaksFragment.OnEntityChange += OnBreakChange;
        breaksFragment.OnActionModeActiveChange += OnActionModeActiveChange;
        // A delegate rather than an event: the simulation fragment calls it to build a
        // configuration from the current, unsaved state of every section.
        simulationFragment.AssembleConfiguration = AssembleConfiguration;
        simulationFragment.OnNavigateToSectionRequested += OnSimulationNavigateToSectionRequested;
        simulationFragment.OnIsCompleteChange += OnSimulationIsCompleteChange;
        simulationFragment.OnPermissionsUnlocked += OnSimulationPermissionsUnlocked;
        saveFragment.OnSectionClick += OnSaveSectionClick;
        saveFragment.OnIsCompleteChange += OnSaveIsCompleteChange;
        // The name section is first, so it has only a done click. Save's done and save clicks both
        // start the exit checklist.
        nameFragment.OnDoneClick += OnNameDoneClick;
        actionsFragment.OnBackClick += OnActionsBackClick;
        actionsFragment.OnDoneClick += OnActionsDoneClick;
        incomingSubscriptionsFragment.OnBackClick += OnIncomingSubscriptionsBackClick;
        incomingSubscriptionsFragment.OnDoneClick += OnIncomingSubscriptionsDoneClick;
        scopeFragment.OnBackClick += OnScopeBackClick;
        scopeFragment.OnDoneClick += OnScopeDoneClick;
        fromContactsFragment.OnBackClick += OnFromContactsBackClick;
        fromContactsFragment.OnDoneClick += OnFromContactsDoneClick;
        fromGroupsFragment.OnBackClick += OnFromGroupsBackClick;
        fromGroupsFragment.OnDoneClick += OnFromGroupsDoneClick;
        contactMatchesFragment.OnBackClick += OnContactMatchesBackClick;
        contactMatchesFragment.OnDoneClick += OnContactMatchesDoneClick;
        toSenderFragment.OnBackClick += OnToSenderBackClick;
        toSenderFragment.OnDoneClick += OnToSenderDoneClick;
        toContactsFragment.OnBackClick += OnToContactsBackClick;
        toContactsFragment.OnDoneClick += OnToContactsDoneClick;
        toGroupsFragment.OnBackClick += OnToGroupsBackClick;
        toGroupsFragment.OnDoneClick += OnToGroupsDoneClick;
        outgoingSubscriptionFragment.OnBackClick += OnOutgoingSubscriptionBackClick;
        outgoingSubscriptionFragment.OnDoneClick += OnOutgoingSubscriptionDoneClick;
        staticContentFragment.OnBackClick += OnStaticContentBackClick;
        staticContentFragment.OnDoneClick += OnStaticContentDoneClick;
        dynamicContentFragment.OnBackClick += OnDynamicContentBackClick;
        dynamicContentFragment.OnDoneClick += OnDynamicContentDoneClick;
        callNotificationContentFragment.OnBackClick += OnCallNotificationContentBackClick;
        callNotificationContentFragment.OnDoneClick += OnCallNotificationContentDoneClick;
        appendFragment.OnBackClick += OnAppendBackClick;
        appendFragment.OnDoneClick += OnAppendDoneClick;
        breaksFragment.OnBackClick += OnBreaksBackClick;
        breaksFragment.OnDoneClick += OnBreaksDoneClick;
        simulationFragment.OnBackClick += OnSimulationBackClick;
        simulationFragment.OnDoneClick += OnSimulationDoneClick;
        saveFragment.OnBackClick += OnSaveBackClick;
        saveFragment.OnDoneClick += OnSaveDoneClick;
        saveFragment.OnSaveClick += OnSaveDoneClick;
    }

    void OnActionModeActiveChange(bool oldValue, bool newValue)
    {
        // Shared by every list section and applied to the section showing, since only the visible
        // fragment can enter selection mode. While selection mode is active, both in-fragment
        // navigation and the drawer are disabled.
        EditConfigurationItemFragment fragment = GetShowingConfigurationSectionFragment()!;
        fragment.IsNavigationEnabled = !newValue;
        drawerSectionsAdapter.Enable(!newValue);
    }

    EditConfigurationItemFragment? GetShowingConfigurationSectionFragment()
    {
        return GetConfigurationSectionFragment(showingSection);
    }

    EditConfigurationItemFragment? GetConfigurationSectionFragment(ConfigurationSection configurationSection)
    {
        // Returns null when no fragment carries the tag. Callers use the null-forgiving operator
        // because every section fragment is attached under its enum name.
        EditConfigurationItemFragment? fragment = SupportFragmentManager.FindFragmentByTag<EditConfigurationItemFragment>(configurationSection.ToString());
        return fragment;
    }

    /// <summary>
    /// Combines the action toggles into flags. SMS or MMS gives Messages and Calls gives Calls. For
    /// example, MMS plus Calls gives Messages|Calls, and nothing selected gives None.
    /// </summary>
    ConfigurationActionsMode GetConfigurationActionsMode()
    {
        ConfigurationActionsMode actionsMode = ConfigurationActionsMode.None;
        if (actionsFragment.IsSmsSelected || actionsFragment.IsMmsSelected)
        {
            actionsMode |= ConfigurationActionsMode.Messages;
        }
        if (actionsFragment.IsCallsSelected)
        {
            actionsMode |= ConfigurationActionsMode.Calls;
        }
        return actionsMode;
    }

    void OnNameIsCompleteChange(bool oldValue, bool newValue)
    {
        // The completeness pattern: the drawer marks the section, and the simulation and save
        // fragments each track the section's completeness, which they use for their own
        // completeness.
        drawerSectionsAdapter.SetComplete(ConfigurationSection.Name, newValue);
        simulationFragment.SetComplete(ConfigurationSection.Name, newValue);
        saveFragment.SetComplete(ConfigurationSection.Name, newValue);
    }

    void OnNameChange(string name)
    {
        isDirty = true;
    }

    void OnActionsIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.Actions, newValue);
        simulationFragment.SetComplete(ConfigurationSection.Actions, newValue);
        saveFragment.SetComplete(ConfigurationSection.Actions, newValue);
    }

    void OnActionsActionSelectedChange(bool newValue)
    {
        // The bool argument is not used. The mode is recomputed from all three flags and pushed to
        // every section except name, simulation and save, since those do not receive ActionsMode
        // here.
        ConfigurationActionsMode actionsMode = GetConfigurationActionsMode();
        incomingSubscriptionsFragment.ActionsMode = actionsMode;
        scopeFragment.ActionsMode = actionsMode;
        fromContactsFragment.ActionsMode = actionsMode;
        fromGroupsFragment.ActionsMode = actionsMode;
        contactMatchesFragment.ActionsMode = actionsMode;
        toSenderFragment.ActionsMode = actionsMode;
        toContactsFragment.ActionsMode = actionsMode;
        toGroupsFragment.ActionsMode = actionsMode;
        outgoingSubscriptionFragment.ActionsMode = actionsMode;
        staticContentFragment.ActionsMode = actionsMode;
        dynamicContentFragment.ActionsMode = actionsMode;
        callNotificationContentFragment.ActionsMode = actionsMode;
        appendFragment.ActionsMode = actionsMode;
        breaksFragment.ActionsMode = actionsMode;
        isDirty = true;
    }

    void OnIncomingSubscriptionsIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.IncomingSubscriptions, newValue);
        simulationFragment.SetComplete(ConfigurationSection.IncomingSubscriptions, newValue);
        saveFragment.SetComplete(ConfigurationSection.IncomingSubscriptions, newValue);
    }

    void OnIncomingSubscriptionsPermissionsUnlocked()
    {
        // A permission granted from one subscription section can change what the other
        // subscription section and the simulation can show, so both refresh.
        outgoingSubscriptionFragment.OnPermissionsChanged();
        simulationFragment.OnPermissionsChanged();
    }

    void OnIncomingSubscriptionsChange()
    {
        isDirty = true;
    }

    void OnScopeIsEveryoneSelectedChange(bool isEveryoneSelected)
    {
        // Everyone mode is set on all three sender-filter sections together. Scope gates those
        // three and no others.
        fromContactsFragment.IsEveryoneModeEnabled = isEveryoneSelected;
        fromGroupsFragment.IsEveryoneModeEnabled = isEveryoneSelected;
        contactMatchesFragment.IsEveryoneModeEnabled = isEveryoneSelected;
        isDirty = true;
    }

    void OnFromContactsIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.FromContacts, newValue);
        simulationFragment.SetComplete(ConfigurationSection.FromContacts, newValue);
        saveFragment.SetComplete(ConfigurationSection.FromContacts, newValue);
    }

    void OnFromContactsCountChange(int oldCount, int newCount)
    {
        // The three sender-filter lists each receive the counts of the other two. From contacts
        // feeds groups and matches, from groups feeds contacts and matches, and matches feeds
        // contacts and groups.
        fromGroupsFragment.FromContactsCount = newCount;
        contactMatchesFragment.FromContactsCount = newCount;
        isDirty = true;
    }

    void OnFromContactChange(int index)
    {
        isDirty = true;
    }

    void OnFromGroupsIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.FromGroups, newValue);
        simulationFragment.SetComplete(ConfigurationSection.FromGroups, newValue);
        saveFragment.SetComplete(ConfigurationSection.FromGroups, newValue);
    }

    void OnFromGroupsCountChange(int oldCount, int newCount)
    {
        fromContactsFragment.FromGroupsCount = newCount;
        contactMatchesFragment.FromGroupsCount = newCount;
        // The To Groups list is refreshed whenever the From Groups selection changes, and the
        // reverse happens in OnToGroupsCountChange.
        toGroupsFragment.RefreshGroups();
        isDirty = true;
    }

    void OnFromGroupChange(int index)
    {
        toGroupsFragment.RefreshGroups();
    }

    void OnContactMatchesIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.ContactMatches, newValue);
        simulationFragment.SetComplete(ConfigurationSection.ContactMatches, newValue);
        saveFragment.SetComplete(ConfigurationSection.ContactMatches, newValue);
    }

    void OnContactMatchesCountChange(int oldCount, int newCount)
    {
        fromContactsFragment.ContactMatchesCount = newCount;
        fromGroupsFragment.ContactMatchesCount = newCount;
        isDirty = true;
    }

    void OnContactMatchChange(int index)
    {
        isDirty = true;
    }

    void OnToSenderIsPositiveSelectedChange(bool isBounceToSenderSelected)
    {
        // Bounce to sender changes the recipient sections and the email-only mode of the outgoing
        // subscription section.
        toContactsFragment.IsBounceToSenderEnabled = isBounceToSenderSelected;
        toGroupsFragment.IsBounceToSenderEnabled = isBounceToSenderSelected;
        RefreshOutgoingSubscriptionIsExclusiveToEmailsModeEnabled();
        isDirty = true;
    }

    void OnToContactsIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.ToContacts, newValue);
        simulationFragment.SetComplete(ConfigurationSection.ToContacts, newValue);
        saveFragment.SetComplete(ConfigurationSection.ToContacts, newValue);
    }

    void OnToContactsCountChange(int oldCount, int newCount)
    {
        // A change in recipient contacts can change whether every recipient is an email, so the
        // outgoing subscription's email-only mode is recomputed.
        toGroupsFragment.ToContactsCount = newCount;
        RefreshOutgoingSubscriptionIsExclusiveToEmailsModeEnabled();
        isDirty = true;
    }

    void OnToContactChange(int index)
    {
        RefreshOutgoingSubscriptionIsExclusiveToEmailsModeEnabled();
        isDirty = true;
    }

    void OnToGroupsIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.ToGroups, newValue);
        simulationFragment.SetComplete(ConfigurationSection.ToGroups, newValue);
        saveFragment.SetComplete(ConfigurationSection.ToGroups, newValue);
    }

    void OnToGroupsCountChange(int oldCount, int newCount)
    {
        toContactsFragment.ToGroupsCount = newCount;
        fromGroupsFragment.RefreshGroups();
        RefreshOutgoingSubscriptionIsExclusiveToEmailsModeEnabled();
        isDirty = true;
    }

    void OnToGroupChange(int index)
    {
        fromGroupsFragment.RefreshGroups();
        RefreshOutgoingSubscriptionIsExclusiveToEmailsModeEnabled();
    }

    /// <summary>
    /// Email-only mode is true only when bounce is off, there is at least one recipient contact or
    /// group, and every direct contact and every stored member of each chosen group is an email.
    /// For example, bounce off with one email contact gives true; adding one phone contact gives
    /// false; nothing chosen gives false.
    /// </summary>
    void RefreshOutgoingSubscriptionIsExclusiveToEmailsModeEnabled()
    {
        if (toSenderFragment.IsBounceSelected)
        {
            outgoingSubscriptionFragment.IsExclusiveToEmailsModeEnabled = false;
            return;
        }
        Contacts.Contact[] toContacts = toContactsFragment.FetchResult();
        if (toContacts.Any(c => !c.Resource.IsEmail()))
        {
            outgoingSubscriptionFragment.IsExclusiveToEmailsModeEnabled = false;
            return;
        }
        long[] toGroupIds = toGroupsFragment.FetchResult().Select(g => g.Group.Id).ToArray();
        // Group members are read from the repository, not the UI, so membership follows what is
        // stored for each group id.
        Storage.Group[] toGroups = repository.GetGroups(toGroupIds);
        foreach (Storage.Group toGroup in toGroups)
        {
            if (toGroup.Contacts.Any(c => !c.Resource.IsEmail()))
            {
                outgoingSubscriptionFragment.IsExclusiveToEmailsModeEnabled = false;
                return;
            }
        }
        if (toContacts.Length == 0 && toGroups.Length == 0)
        {
            outgoingSubscriptionFragment.IsExclusiveToEmailsModeEnabled = false;
            return;
        }
        outgoingSubscriptionFragment.IsExclusiveToEmailsModeEnabled = true;
    }

    void OnOutgoingSubscriptionIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.OutgoingSubscription, newValue);
        simulationFragment.SetComplete(ConfigurationSection.OutgoingSubscription, newValue);
        saveFragment.SetComplete(ConfigurationSection.OutgoingSubscription, newValue);
    }

    void OnOutgoingSubscriptionPermissionsUnlocked()
    {
        incomingSubscriptionsFragment.OnPermissionsChanged();
        simulationFragment.OnPermissionsChanged();
    }

    void OnOutgoingSubscriptionChange()
    {
        isDirty = true;
    }

    void OnStaticContentStaticSelectedChange(bool newValue)
    {
        // Choosing static content switches the dynamic content section into static mode.
        dynamicContentFragment.IsStaticContentModeEnabled = newValue;
        isDirty = true;
    }

    void OnStaticContentChange(string staticContent)
    {
        isDirty = true;
    }

    void OnStaticContentIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.StaticContent, newValue);
        simulationFragment.SetComplete(ConfigurationSection.StaticContent, newValue);
        saveFragment.SetComplete(ConfigurationSection.StaticContent, newValue);
    }

    void OnDynamicContentCountChange(int oldCount, int newCount)
    {
        isDirty = true;
    }

    void OnDynamicContentChange(int index)
    {
        isDirty = true;
    }

    void OnDynamicContentSubstringsRearranged()
    {
        isDirty = true;
    }

    void OnDynamicContentIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.DynamicContent, newValue);
        simulationFragment.SetComplete(ConfigurationSection.DynamicContent, newValue);
        saveFragment.SetComplete(ConfigurationSection.DynamicContent, newValue);
    }

    void OnCallNotificationContentIsCompleteChange(bool oldValue, bool newValue)
    {
        drawerSectionsAdapter.SetComplete(ConfigurationSection.CallNotificationContent, newValue);
        simulationFragment.SetComplete(ConfigurationSection.CallNotificationContent, newValue);
        saveFragment.SetComplete(ConfigurationSection.CallNotificationContent, newValue);
    }

    void OnCallNotificationContentChange(string content)
    {
        isDirty = true;
    }

    void OnAppendNameChange(bool newValue)
    {
        isDirty = true;
    }

    void OnAppendPhoneChange(bool newValue)
    {
        isDirty = true;
    }

    void OnBreaksCountChange(int oldCount, int newCount)
    {
        isDirty = true;
    }

    void OnBreakChange(int index)
    {
        isDirty = true;
    }

    void OnSimulationNavigateToSectionRequested(ConfigurationSection section)
    {
        // The simulation can jump straight to a section, in the same way the drawer does.
        NavigateTo(section);
    }

    void OnSimulationIsCompleteChange(bool oldValue, bool newValue)
    {
        // Simulation completeness goes only to the drawer and the save section. It is not passed
        // back to the simulation itself.
        drawerSectionsAdapter.SetComplete(ConfigurationSection.Simulation, newValue);
        saveFragment.SetComplete(ConfigurationSection.Simulation, newValue);
    }

    void OnSimulationPermissionsUnlocked()
    {
        incomingSubscriptionsFragment.OnPermissionsChanged();
        outgoingSubscriptionFragment.OnPermissionsChanged();
    }

    void OnSaveSectionClick(ConfigurationSection section)
    {
        // The save section lists sections, and clicking one navigates there.
        NavigateTo(section);
    }

    void OnSaveIsCompleteChange(bool oldValue, bool newValue)
    {
        // Save completeness is shown only in the drawer. OnIsDirtyConfirmPositiveClick reads it
        // directly through saveFragment.IsComplete.
        drawerSectionsAdapter.SetComplete(ConfigurationSection.Save, newValue);
    }

    void OnNameDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnActionsBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnActionsDoneClick()
    {
        // Moves forward at once when nothing is needed. When a request starts,
        // OnNavigatePermissionsResult moves forward after the request completes, whatever was
        // granted.
        string[] neededPermissions = GetActionsSectionNeededPermissions();
        if (!OnNavigateCheckPermissions(neededPermissions))
        {
            NavigateToNextConfigurationSection();
        }
    }

    void OnIncomingSubscriptionsBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnIncomingSubscriptionsDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnScopeBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnScopeDoneClick()
    {
        // The scope gate asks for ReadContacts whenever it is missing, regardless of which scope
        // was chosen.
        string[] neededPermissions = GetScopeSectionNeededPermissions();
        if (!OnNavigateCheckPermissions(neededPermissions))
        {
            NavigateToNextConfigurationSection();
        }
    }

    void OnFromContactsBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnFromContactsDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnFromGroupsBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnFromGroupsDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnContactMatchesBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnContactMatchesDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnToSenderBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnToSenderDoneClick()
    {
        OnNavigateCheckToSenderPermissions();
    }

    /// <summary>
    /// The bounce choice can need SendSms, and ReadCallLog too when calls are forwarded.
    /// </summary>
    void OnNavigateCheckToSenderPermissions()
    {
        string[] neededPermissions = GetToSenderSectionNeededPermissions();
        if (!OnNavigateCheckPermissions(neededPermissions))
        {
            NavigateToNextConfigurationSection();
        }
    }

    void OnToContactsBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnToContactsDoneClick()
    {
        // Two gates run in order. A missing proxy email account comes first; its dialog resumes
        // through OnActivityResult into the permission check, and only then into navigation.
        if (!OnNavigateToContactsCheckProxyEmailAccount())
        {
            OnNavigateCheckToContactsPermissions();
        }
    }

    void OnNavigateCheckToContactsPermissions()
    {
        string[] neededPermissions = GetToContactsSectionNeededPermissions();
        if (!OnNavigateCheckPermissions(neededPermissions))
        {
            NavigateToNextConfigurationSection();
        }
    }

    void OnToGroupsBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnToGroupsDoneClick()
    {
        // Same two-gate order as To Contacts, resuming through the To Groups request code.
        if (!OnNavigateToGroupsCheckProxyEmailAccount())
        {
            OnNavigateCheckToGroupsPermissions();
        }
    }

    void OnNavigateCheckToGroupsPermissions()
    {
        string[] neededPermissions = GetToGroupsSectionNeededPermissions();
        if (!OnNavigateCheckPermissions(neededPermissions))
        {
            NavigateToNextConfigurationSection();
        }
    }

    void OnOutgoingSubscriptionBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnOutgoingSubscriptionDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnStaticContentBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnStaticContentDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnDynamicContentBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnDynamicContentDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnCallNotificationContentBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnCallNotificationContentDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnAppendBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnAppendDoneClick()
    {
        // Appending sender info can need ReadContacts and ReadCallLog before moving on.
        string[] neededPermissions = GetAppendSectionNeededPermissions();
        if (!OnNavigateCheckPermissions(neededPermissions))
        {
            NavigateToNextConfigurationSection();
        }
    }

    void OnBreaksBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnBreaksDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnSimulationBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnSimulationDoneClick()
    {
        NavigateToNextConfigurationSection();
    }

    void OnSaveBackClick()
    {
        NavigateToPreviousConfigurationSection();
    }

    void OnSaveDoneClick()
    {
        // Saving starts the exit checklist from the beginning, unless a checklist index is already
        // in progress.
        PerformNextOnExitChecklistItem();
    }

    void OnNavigatePermissionsResult()
    {
        // The three permission-dependent sections refresh first. Navigation continues whether or
        // not the user granted anything.
        incomingSubscriptionsFragment.OnPermissionsChanged();
        outgoingSubscriptionFragment.OnPermissionsChanged();
        simulationFragment.OnPermissionsChanged();
        NavigateToNextConfigurationSection();
    }

    /// <summary>
    /// Advances a stored index through the checklist. For example: null becomes 0 and the proxy
    /// email check returns false, so it recurses to 1; the permission check returns true and the
    /// chain waits; OnExitPermissionsResult calls back to reach 2; the battery check returns false,
    /// giving 3, which equals the length, so it saves if dirty and finishes.
    /// </summary>
    void PerformNextOnExitChecklistItem()
    {
        if (onExitChecklistItemsIndex == null)
        {
            onExitChecklistItemsIndex = 0;
        }
        else
        {
            onExitChecklistItemsIndex = onExitChecklistItemsIndex + 1;
        }
        // Reaching the end clears the index before saving, so the checklist starts from zero next
        // time.
        if (onExitChecklistItemsIndex == onExitChecklistItems.Length)
        {
            onExitChecklistItemsIndex = null;
            if (isDirty)
            {
                Storage.Configuration configuration = AssembleConfiguration();
                // configurationId is then read from the saved object, so Finish reports whatever
                // id it carries after SaveConfiguration.
                repository.SaveConfiguration(configuration);
                configurationId = configuration.Id;
            }
            Finish();
        }
        else
        {
            // The index was set above, so it is not null here. A step returning false continues
            // immediately through recursion, which is at most three levels deep.
            bool needed = onExitChecklistItems[(int)onExitChecklistItemsIndex!]();
            if (!needed)
            {
                PerformNextOnExitChecklistItem();
            }
        }
    }

    bool CheckBatteryOptimizations()
    {
        // Returns true only when the dialog is shown. The chain then waits for the settings screen
        // result.
        if (!this.IsBatteryOptimizationsDisabled())
        {
            ShowBatteryOptimizationsDisablingNeededDialog();
            return true;
        }
        return false;
    }

    void ShowBatteryOptimizationsDisablingNeededDialog()
    {
        string title = GetString(Resource.String.BatteryOptimizationsDisabledNeededTitle);
        string message = GetString(Resource.String.BatteryOptimizationsDisabledNeededMessage);
        ErrorAlertDialogFragment dialogFragment = new ErrorAlertDialogFragment(title, message);
        // Not cancelable, so the only way out is the positive button, which opens the settings
        // screen that resumes the checklist.
        dialogFragment.Cancelable = false;
        dialogFragment.OnPositiveClick += OnDisableBatteryOptimizationConfirmPositive;
        dialogFragment.Show(SupportFragmentManager, DisableBatteryOptmizationsTag);
    }

    void OnDisableBatteryOptimizationConfirmPositive()
    {
        // Targets this app's own package in the system request to ignore battery optimizations.
        // The result arrives in OnActivityResult under DisableBatteryOptimizationsRequestCode.
        global::Android.Net.Uri uri = global::Android.Net.Uri.Parse("package:" + PackageName)!;
        Intent intent = new Intent(global::Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations, uri);
        StartActivityForResult(intent, DisableBatteryOptimizationsRequestCode);
    }

    void OnDisableBatteryOptimizationsResult()
    {
        // Advances whatever the user chose on the settings screen. CheckBatteryOptimizations is
        // not run again for this exit.
        PerformNextOnExitChecklistItem();
    }

    bool OnNavigateToContactsCheckProxyEmailAccount()
    {
        // Returns true when the dialog is shown, and the To Contacts navigation then resumes
        // through its own request code.
        if (IsToContactsProxyEmailAccountNeeded())
        {
            ShowEmailServiceProviderNeededDialog(NavigateToContactsSelectEmailServiceProviderRequestCode);
            return true;
        }
        return false;
    }

    bool OnNavigateToGroupsCheckProxyEmailAccount()
    {
        if (IsToGroupsProxyEmailAccountNeeded())
        {
            ShowEmailServiceProviderNeededDialog(NavigateToGroupsSelectEmailServiceProviderRequestCode);
            return true;
        }
        return false;
    }

    bool OnExitCheckProxyEmailAccount()
    {
        // The exit variant checks both recipient kinds. When needed, it pauses the checklist until
        // the preferences screen returns.
        if (IsProxyEmailAccountNeeded())
        {
            ShowEmailServiceProviderNeededDialog(ExitSelectEmailServiceProviderRequestCode);
            return true;
        }
        return false;
    }

    bool IsProxyEmailAccountNeeded()
    {
        return IsToContactsProxyEmailAccountNeeded() || IsToGroupsProxyEmailAccountNeeded();
    }

    bool IsToContactsProxyEmailAccountNeeded()
    {
        // True only when a direct recipient is an email and the repository has no proxy email
        // account. Phone-only recipients never need one.
        return toContactsFragment.FetchResult().Any(c => c.Resource.IsEmail()) && repository.GetProxyEmailAccount() == null;
    }

    bool IsToGroupsProxyEmailAccountNeeded()
    {
        long[] toGroupIds = toGroupsFragment.FetchResult().Select(g => g.Group.Id).ToArray();
        // Checks stored members of each chosen group. One email member in any group is enough when
        // no proxy account exists.
        return repository.GetGroups(toGroupIds).Any(g => g.Contacts.Any(c => c.Resource.IsEmail())) && repository.GetProxyEmailAccount() == null;
    }

    void ShowEmailServiceProviderNeededDialog(int requestCode)
    {
        // Stored before showing, because the dialog's parameterless positive handler reads it to
        // start the preferences screen with the right code.
        selectEmailServiceProviderRequestCode = requestCode;
        string title = GetString(Resource.String.EditConfigurationExitEmailServiceProviderNeededTitle);
        string message = GetString(Resource.String.EditConfigurationExitEmailServiceProviderNeededMessage);
        ErrorAlertDialogFragment dialogFragment = new ErrorAlertDialogFragment(title, message);
        dialogFragment.Cancelable = false;
        dialogFragment.OnPositiveClick += OnEmailServiceProviderNeededConfirmPositive;
        dialogFragment.Show(SupportFragmentManager, SelectEmailServiceProviderTag);
    }

    void OnEmailServiceProviderNeededConfirmPositive()
    {
        Intent intent = new Intent(this, typeof(Preferences.GlobalPreferencesActivity));
        // Asks the preferences screen to open straight on the proxy email account action. The
        // request code comes from the stored field, which is set before the dialog is shown or
        // restored with it.
        intent.PutExtra("preemtiveAction", (int)GlobalPreferencesActivity.PreemtiveAction.ProxyEmailAccount);
        StartActivityForResult(intent, selectEmailServiceProviderRequestCode!.Value);
    }

    void OnNavigateToContactsSelectEmailServiceProviderResult()
    {
        // After the provider screen returns, the To Contacts flow continues with its permission
        // gate.
        OnNavigateCheckToContactsPermissions();
    }

    void OnNavigateToGroupsSelectEmailServiceProviderResult()
    {
        OnNavigateCheckToGroupsPermissions();
    }

    void OnExitSelectEmailServiceProviderResult()
    {
        // Advances the exit checklist without rechecking the proxy account.
        PerformNextOnExitChecklistItem();
    }

    bool OnEnterCheckPermissions()
    {
        string[] neededPermissions = GetNeededEnterPermissions();
        // The helper is called only when something is missing. A true result is treated as a
        // request having started; population then waits for OnEnterPermissionsResult.
        return neededPermissions.Length != 0 && permissionRequestsHelper.RequestPermissions(EnterPermissionsRequestCode, neededPermissions);
    }

    bool OnNavigateCheckPermissions(string[] neededPermissions)
    {
        // Shared by every navigation gate. A true result leaves navigation to
        // OnNavigatePermissionsResult.
        return neededPermissions.Length != 0 && permissionRequestsHelper.RequestPermissions(NavigatePermissionsRequestCode, neededPermissions);
    }

    bool OnExitCheckPermissions()
    {
        string[] neededPermissions = GetNeededExitPermissions();
        // A true result pauses the checklist until OnExitPermissionsResult resumes it.
        return neededPermissions.Length != 0 && permissionRequestsHelper.RequestPermissions(ExitPermissionsRequestCode, neededPermissions);
    }

    string[] GetNeededEnterPermissions()
    {
        List<string> neededPermissions = new List<string>();
        // Reads the stored configuration rather than the fragments, which are not yet populated
        // when this runs. A new configuration needs nothing.
        if (configurationId.HasValue)
        {
            Storage.Configuration configuration = repository.GetConfiguration(configurationId.Value);
            string[] incomingSubscriptionsPermissions = GetEnterIncomingSubscriptionsNeededPermissions(configuration);
            neededPermissions.AddRange(incomingSubscriptionsPermissions);
            string[] fromContactsPermissions = GetEnterFromContactsNeededPermissions(configuration);
            neededPermissions.AddRange(fromContactsPermissions);
            string[] toContactsPermissions = GetEnterToContactsNeededPermissions(configuration);
            neededPermissions.AddRange(toContactsPermissions);
            string[] outgoingSubscriptionsPermissions = GetEnterOutgoingSubscriptionsNeededPermissions(configuration);
            neededPermissions.AddRange(outgoingSubscriptionsPermissions);
        }
        // Distinct collapses repeats. For example, stored incoming subscriptions and an outgoing
        // subscription without ReadPhoneState give that permission once.
        return neededPermissions.Distinct().ToArray();
    }

    string[] GetEnterIncomingSubscriptionsNeededPermissions(Storage.Configuration configuration)
    {
        List<string> neededPermissions = new List<string>();
        // Needed only when ReadPhoneState is not granted and the configuration selects at least
        // one incoming subscription.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadPhoneState) != Permission.Granted
            && configuration.IncomingSubscriptionIds.Length > 0)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadPhoneState);
        }
        return neededPermissions.ToArray();
    }

    string[] GetEnterFromContactsNeededPermissions(Storage.Configuration configuration)
    {
        List<string> neededPermissions = new List<string>();
        // Only from contacts that carry a ContactId need ReadContacts. Contacts without one do not
        // trigger the request.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadContacts) != Permission.Granted
            && configuration.FromContacts.Any(c => c.ContactId != null))
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadContacts);
        }
        return neededPermissions.ToArray();
    }

    string[] GetEnterToContactsNeededPermissions(Storage.Configuration configuration)
    {
        List<string> neededPermissions = new List<string>();
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadContacts) != Permission.Granted
            && configuration.ToContacts.Any(c => c.ContactId != null))
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadContacts);
        }
        return neededPermissions.ToArray();
    }

    string[] GetEnterOutgoingSubscriptionsNeededPermissions(Storage.Configuration configuration)
    {
        List<string> neededPermissions = new List<string>();
        // A stored outgoing subscription id needs ReadPhoneState when it is not granted.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadPhoneState) != Permission.Granted
            && configuration.OutgoingSubscriptionId != null)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadPhoneState);
        }
        return neededPermissions.ToArray();
    }

    /// <summary>
    /// Reads the fragments' current state, not storage. For example, with calls, bounce and
    /// appended name selected and nothing granted, it yields ReadPhoneState, ReadContacts, SendSms
    /// and ReadCallLog once each after Distinct, plus PostNotifications on version 33 and above.
    /// </summary>
    string[] GetNeededExitPermissions()
    {
        List<string> neededPermissions = new List<string>();
        string[] actionsSectionNeededPermissions = GetActionsSectionNeededPermissions();
        neededPermissions.AddRange(actionsSectionNeededPermissions);
        string[] scopeSectionNeededPermissions = GetScopeSectionNeededPermissions();
        neededPermissions.AddRange(scopeSectionNeededPermissions);
        string[] toSenderSectionNeededPermissions = GetToSenderSectionNeededPermissions();
        neededPermissions.AddRange(toSenderSectionNeededPermissions);
        string[] toContactsSectionNeededPermissions = GetToContactsSectionNeededPermissions();
        neededPermissions.AddRange(toContactsSectionNeededPermissions);
        string[] toGroupsSectionNeededPermissions = GetToGroupsSectionNeededPermissions();
        neededPermissions.AddRange(toGroupsSectionNeededPermissions);
        string[] appendSectionNeededPermissions = GetAppendSectionNeededPermissions();
        neededPermissions.AddRange(appendSectionNeededPermissions);
        string[] overallNeededPermissions = GetOverallNeededPermissions();
        neededPermissions.AddRange(overallNeededPermissions);
        return neededPermissions.Distinct().ToArray();
    }

    string[] GetActionsSectionNeededPermissions()
    {
        List<string> neededPermissions = new List<string>();
        // SMS needs ReceiveSms; MMS needs ReceiveMms and ReadSms; calls need ReadPhoneState. Each
        // is added only when not already granted.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReceiveSms) != Permission.Granted
            && actionsFragment.IsSmsSelected)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReceiveSms);
        }
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReceiveMms) != Permission.Granted
            && actionsFragment.IsMmsSelected)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReceiveMms);
        }
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadSms) != Permission.Granted
            && actionsFragment.IsMmsSelected)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadSms);
        }
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadPhoneState) != Permission.Granted
            && actionsFragment.IsCallsSelected)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadPhoneState);
        }
        return neededPermissions.ToArray();
    }

    string[] GetScopeSectionNeededPermissions()
    {
        List<string> neededPermissions = new List<string>();
        // Asked for whenever ReadContacts is missing, independent of the scope choice.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadContacts) != Permission.Granted)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadContacts);
        }
        return neededPermissions.ToArray();
    }

    string[] GetToSenderSectionNeededPermissions()
    {
        List<string> neededPermissions = new List<string>();
        bool isBounceSelected = toSenderFragment.IsBounceSelected;
        // Bounce needs SendSms, and bounce together with calls needs ReadCallLog as well.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.SendSms) != Permission.Granted && isBounceSelected)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.SendSms);
        }
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadCallLog) != Permission.Granted
            && actionsFragment.IsCallsSelected && isBounceSelected)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadCallLog);
        }
        return neededPermissions.ToArray();
    }

    string[] GetToContactsSectionNeededPermissions()
    {
        List<string> neededPermissions = new List<string>();
        Contacts.Contact[] toContacts = toContactsFragment.FetchResult();
        // SendSms is needed when any direct recipient is not an email. An email-only list needs
        // nothing here.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.SendSms) != Permission.Granted
            && toContacts.Any(c => !c.Resource.IsEmail()))
        {
            neededPermissions.Add(global::Android.Manifest.Permission.SendSms);
        }
        return neededPermissions.ToArray();
    }

    string[] GetToGroupsSectionNeededPermissions()
    {
        List<string> neededPermissions = new List<string>();
        long[] toGroupIds = toGroupsFragment.FetchResult().Select(g => g.Group.Id).ToArray();
        Storage.Group[] toGroups = repository.GetGroups(toGroupIds);
        // Uses stored group members. SendSms is needed when any group has a non-email member.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.SendSms) != Permission.Granted
            && toGroups.Any(g => g.Contacts.Any(c => !c.Resource.IsEmail())))
        {
            neededPermissions.Add(global::Android.Manifest.Permission.SendSms);
        }
        return neededPermissions.ToArray();
    }

    string[] GetAppendSectionNeededPermissions()
    {
        List<string> neededPermissions = new List<string>();
        // Appending the name needs ReadContacts. With calls selected, appending the name or the
        // phone needs ReadCallLog.
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadContacts) != Permission.Granted
            && appendFragment.IsNameSelected)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadContacts);
        }
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadCallLog) != Permission.Granted
            && actionsFragment.IsCallsSelected && (appendFragment.IsNameSelected || appendFragment.IsPhoneSelected))
        {
            neededPermissions.Add(global::Android.Manifest.Permission.ReadCallLog);
        }
        return neededPermissions.ToArray();
    }

    string[] GetOverallNeededPermissions()
    {
        List<string> neededPermissions = new List<string>();
        // PostNotifications is requested only on Android version 33 and above when not granted.
        if (OperatingSystem.IsAndroidVersionAtLeast(33)
            && AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.PostNotifications) != Permission.Granted)
        {
            neededPermissions.Add(global::Android.Manifest.Permission.PostNotifications);
        }
        return neededPermissions.ToArray();
    }

    /// <summary>
    /// Maps a request code and permission to a rationale string. Enter requests cover only
    /// ReadPhoneState and ReadContacts; navigate and exit share one table. Any other pair throws,
    /// so a permission added to a needed-permissions method must also get a branch here.
    /// </summary>
    public string GetRequestPermissionRationale(int requestCode, string permission)
    {
        int? stringResource = null;
        if (requestCode == EnterPermissionsRequestCode)
        {
            if (permission == global::Android.Manifest.Permission.ReadPhoneState)
            {
                stringResource = Resource.String.ConfigurationReadPhoneStatePermissionRationale;
            }
            else if (permission == global::Android.Manifest.Permission.ReadContacts)
            {
                stringResource = Resource.String.ConfigurationReadContactPermissionRationale;
            }
        }
        else if (requestCode == NavigatePermissionsRequestCode || requestCode == ExitPermissionsRequestCode)
        {
            if (permission == global::Android.Manifest.Permission.ReceiveSms)
            {
                stringResource = Resource.String.SaveConfigurationReceiveSmsRationale;
            }
            else if (permission == global::Android.Manifest.Permission.ReceiveMms)
            {
                stringResource = Resource.String.SaveConfigurationReceiveMmsRationale;
            }
            else if (permission == global::Android.Manifest.Permission.SendSms)
            {
                stringResource = Resource.String.SaveConfigurationSendSmsRationale;
            }
            else if (permission == global::Android.Manifest.Permission.ReadPhoneState)
            {
                stringResource = Resource.String.SaveConfigurationReadPhoneStateRationale;
            }
            else if (permission == global::Android.Manifest.Permission.ReadCallLog)
            {
                stringResource = Resource.String.SaveConfigurationReadCallLogRationale;
            }
            else if (permission == global::Android.Manifest.Permission.ReadContacts)
            {
                stringResource = Resource.String.SaveConfigurationReadContactsRationale;
            }
            else if (permission == global::Android.Manifest.Permission.ReadSms)
            {
                stringResource = Resource.String.SaveConfigurationReadSmsRationale;
            }
            else if (permission == global::Android.Manifest.Permission.PostNotifications)
            {
                stringResource = Resource.String.SaveConfigurationPostNotificationsRationale;
            }
        }
        if (stringResource == null)
        {
            throw new InvalidOperationException("Unexpected combination of request code and permission.");
        }
        return GetString(stringResource.Value);
    }

    public void RequestPermissions(int requestCode, string[] permissions)
    {
        // Adapts the interface's code-first argument order to the activity method that takes
        // permissions first.
        RequestPermissions(permissions, requestCode);
    }

    void OnExitPermissionsResult(string[] permissions, Permission[] grantResults)
    {
        // The permissions and results arrays are parallel, read by the same index. Denied entries
        // are skipped.
        int permissionsCount = permissions.Length;
        for (int index = 0; index < permissionsCount; ++index)
        {
            string permission = permissions[index];
            Permission grantResult = grantResults[index];
            if (grantResult == Permission.Granted)
            {
                NotificationsManager notificationsManager = new NotificationsManager(this);
                if (permission == global::Android.Manifest.Permission.ReadContacts)
                {
                    notificationsManager.DismissReadContactsPermissionNeededNotification();
                }
                else if (permission == global::Android.Manifest.Permission.SendSms)
                {
                    // A SendSms grant dismisses both the SMS and the MMS notification. ReceiveSms,
                    // ReceiveMms and PostNotifications grants dismiss nothing.
                    notificationsManager.DismissSendSmsPermissionNeededNotification();
                    notificationsManager.DismissSendMmsPermissionNeededNotification();
                }
                else if (permission == global::Android.Manifest.Permission.ReadPhoneState)
                {
                    notificationsManager.DismissReadPhoneStatePermissionNeededNotification();
                }
                else if (permission == global::Android.Manifest.Permission.ReadCallLog)
                {
                    notificationsManager.DismissReadCallLogPermissionNeededNotification();
                }
                else if (permission == global::Android.Manifest.Permission.ReadSms)
                {
                    notificationsManager.DismissReadSmsPermissionNeededNotification();
                }
            }
        }
        // The checklist advances whatever was granted or denied.
        PerformNextOnExitChecklistItem();
    }

    /// <summary>
    /// Overwrites every section field of the given object from the fragments' current state. Fields
    /// not set here, such as IsActive on an existing configuration, keep their values.
    /// </summary>
    void AssembleConfiguration(Storage.Configuration configuration)
    {
        configuration.Name = nameFragment.FetchResult();
        configuration.Targets = actionsFragment.FetchResult().ToStorage();
        configuration.IncomingSubscriptionIds = incomingSubscriptionsFragment.FetchResult();
        configuration.ForwardFromEveryone = scopeFragment.FetchResult();
        Contacts.Contact[] fromContacts = fromContactsFragment.FetchResult();
        int fromContactsCount = fromContacts.Length;
        configuration.FromContacts = new Storage.Contact[fromContactsCount];
        for (int index = 0; index < fromContactsCount; index++)
        {
            configuration.FromContacts[index] = fromContacts[index].ToStorage();
        }
        CheckableGroup[] fromGroups = fromGroupsFragment.FetchResult();
        int fromGroupsCount = fromGroups.Length;
        // Groups are stored as ids only. Names and counts are looked up again on load.
        configuration.FromGroupIds = new long[fromGroupsCount];
        for (int index = 0; index < fromGroupsCount; ++index)
        {
            configuration.FromGroupIds[index] = fromGroups[index].Group.Id;
        }
        ContactMatches.ContactMatch[] contactMatches = contactMatchesFragment.FetchResult();
        int contactMatchesCount = contactMatches.Length;
        configuration.ContactMatches = new Storage.ContactMatch[contactMatchesCount];
        for (int index = 0; index < contactMatchesCount; ++index)
        {
            configuration.ContactMatches[index] = contactMatches[index].ToStorage();
        }
        configuration.BounceToSender = toSenderFragment.FetchResult();
        Contacts.Contact[] toContacts = toContactsFragment.FetchResult();
        int toContactsCount = toContacts.Length;
        configuration.ToContacts = new Storage.Contact[toContactsCount];
        for (int index = 0; index < toContactsCount; index++)
        {
            configuration.ToContacts[index] = toContacts[index].ToStorage();
        }
        CheckableGroup[] toGroups = toGroupsFragment.FetchResult();
        int toGroupsCount = toGroups.Length;
        configuration.ToGroupIds = new long[toGroupsCount];
        for (int index = 0; index < toGroupsCount; ++index)
        {
            configuration.ToGroupIds[index] = toGroups[index].Group.Id;
        }
        configuration.OutgoingSubscriptionId = outgoingSubscriptionFragment.FetchResult();
        configuration.FixedMessage = staticContentFragment.FetchResult();
        Substrings.Substring[] substrings = dynamicContentFragment.FetchResult();
        int substringsCount = substrings.Length;
        configuration.Substrings = new Storage.Substring[substringsCount];
        for (int index = 0; index < substringsCount; ++index)
        {
            configuration.Substrings[index] = substrings[index].ToStorage();
        }
        configuration.CallNotificationContent = callNotificationContentFragment.FetchResult();
        configuration.SenderInfoToAppend = appendFragment.FetchResult().ToStorage();
        BreakSchedules.BreakSchedule[] breaks = breaksFragment.FetchResult();
        int breaksCount = breaks.Length;
        configuration.BreakSchedules = new Storage.BreakSchedule[breaksCount];
        for (int index = 0; index < breaksCount; ++index)
        {
            configuration.BreakSchedules[index] = breaks[index].ToStorage();
        }
    }

    Storage.Configuration AssembleConfiguration()
    {
        Storage.Configuration configuration;
        // A new configuration starts active. An existing one is reloaded from the repository, so
        // fields this activity does not edit keep their stored values. Used both when saving and
        // by the simulation delegate.
        if (configurationId == null)
        {
            configuration = new Storage.Configuration
            {
                IsActive = true
            };
        }
        else
        {
            configuration = repository.GetConfiguration(configurationId.Value);
        }
        AssembleConfiguration(configuration);
        return configuration;
    }

    public override void Finish()
    {
        // Every finishing path reports Ok with the id when one exists, including discarding
        // changes and denied enter permissions. A new configuration that was never saved sets no
        // result.
        if (configurationId != null)
        {
            Intent intent = new Intent();
            intent.PutExtra(ConfigurationIdExtra, configurationId.Value);
            SetResult(Result.Ok, intent);
        }
        base.Finish();
    }

    void OnDrawerItemClick(EditConfigurationDrawerItem? entity, int index)
    {
        // The drawer index is cast straight to the section enum, so the adapter's item order must
        // match the enum's declared order.
        ConfigurationSection configurationSection = (ConfigurationSection)index;
        NavigateTo(configurationSection);
        if (IsDrawerFunctionalityAvailable)
        {
            drawerLayoutView.CloseDrawer(drawerNavigationView);
        }
    }

    ConfigurationSection GetNextConfigurationSection(ConfigurationSection configurationSection)
    {
        // Relies on consecutive enum values: the next section is the integer value plus one.
        return (ConfigurationSection)((int)configurationSection + 1);
    }

    ConfigurationSection GetPreviousConfigurationSection(ConfigurationSection configurationSection)
    {
        return (ConfigurationSection)((int)configurationSection - 1);
    }

    void NavigateToNextConfigurationSection()
    {
        ConfigurationSection next = showingSection;
        EditConfigurationItemFragment fragment;
        // Skips disabled sections. For example, showing value 3 with 4 disabled and 5 enabled
        // shows 5. Each step needs a fragment tagged with that value.
        do
        {
            next = GetNextConfigurationSection(next);
            fragment = GetConfigurationSectionFragment(next)!;
        }
        while (!fragment.IsEnabled);
        NavigateTo(next);
    }

    void NavigateToPreviousConfigurationSection()
    {
        ConfigurationSection previous = showingSection;
        EditConfigurationItemFragment fragment;
        // Same stepping backwards, skipping disabled sections until an enabled fragment is found.
        do
        {
            previous = GetPreviousConfigurationSection(previous);
            fragment = GetConfigurationSectionFragment(previous)!;
        }
        while (!fragment.IsEnabled);
        NavigateTo(previous);
    }

    void NavigateTo(ConfigurationSection section)
    {
        // The drawer selection updates first. The transaction then hides every fragment and shows
        // only the target, so exactly one is visible.
        drawerSectionsAdapter.Select(section);
        using AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
        HideAllFragments(transaction);
        EditConfigurationItemFragment fragment = SupportFragmentManager.FindFragmentByTag<EditConfigurationItemFragment>(section.ToString())!;
        transaction.Show(fragment);
        transaction.CommitNow();
        // Updated only after the commit, so the previous value still names the fragment shown
        // before.
        showingSection = section;
    }

    /// <summary>
    /// Covers every attached section fragment. A newly added section must be hidden here too, or it
    /// would stay visible behind the others.
    /// </summary>
    void HideAllFragments(AndroidX.Fragment.App.FragmentTransaction transaction)
    {
        transaction.Hide(saveFragment);
        transaction.Hide(simulationFragment);
        transaction.Hide(nameFragment);
        transaction.Hide(actionsFragment);
        transaction.Hide(incomingSubscriptionsFragment);
        transaction.Hide(scopeFragment);
        transaction.Hide(fromContactsFragment);
        transaction.Hide(fromGroupsFragment);
        transaction.Hide(contactMatchesFragment);
        transaction.Hide(toSenderFragment);
        transaction.Hide(toContactsFragment);
        transaction.Hide(toGroupsFragment);
        transaction.Hide(outgoingSubscriptionFragment);
        transaction.Hide(staticContentFragment);
        transaction.Hide(dynamicContentFragment);
        transaction.Hide(callNotificationContentFragment);
        transaction.Hide(appendFragment);
        transaction.Hide(breaksFragment);
    }

    public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
    {
        base.OnConfigurationChanged(newConfig);
        if (IsDrawerFunctionalityAvailable)
        {
            // Keeps the drawer toggle in step with orientation and other configuration changes.
            drawerToggle.OnConfigurationChanged(newConfig);
        }
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        // Lets the toggle consume the home button to open or close the drawer before the base
        // class sees it.
        if (IsDrawerFunctionalityAvailable && drawerToggle.OnOptionsItemSelected(item))
        {
            return true;
        }
        return base.OnOptionsItemSelected(item);

    }

    public override void OnBackPressed()
    {
        // Unsaved edits always ask first. Without edits, a new configuration just goes back with
        // no result, and an existing one still runs the exit checklist, which finishes without
        // saving.
        if (isDirty)
        {
            ShowDirtyConfirmDialog();
        }
        else
        {
            if (configurationId == null)
            {
                base.OnBackPressed();
            }
            else
            {
                PerformNextOnExitChecklistItem();
            }
        }
    }

    void ShowDirtyConfirmDialog()
    {
        string title = GetString(Resource.String.EditConfigurationActivitySaveConfirmTitle);
        string message = GetString(Resource.String.EditConfigurationActivitySaveConfirmMessage);
        string positiveButtonText = GetString(Resource.String.EditConfigurationActivitySaveConfirmPositive);
        string negativeButtonText = GetString(Resource.String.EditConfigurationActivitySaveConfirmNegative);
        // Cancelable by default, so dismissing it leaves the user in the editor with the dirty
        // state kept.
        ConfirmAlertDialogFragment dialogFragment = new ConfirmAlertDialogFragment(title, message, positiveButtonText, negativeButtonText);
        dialogFragment.OnPositiveClick += OnIsDirtyConfirmPositiveClick;
        dialogFragment.OnNegativeClick += OnIsDirtyConfirmNegativeClick;
        dialogFragment.Show(SupportFragmentManager, IsDirtyConfirmAlertTag);
    }

    void OnIsDirtyConfirmPositiveClick()
    {
        // Saves only when the save section reports complete. Otherwise it shows the save section,
        // where the incomplete sections are listed.
        if (saveFragment.IsComplete)
        {
            PerformNextOnExitChecklistItem();
        }
        else
        {
            NavigateTo(ConfigurationSection.Save);
        }
    }

    void OnIsDirtyConfirmNegativeClick()
    {
        // Discards edits, but Finish still returns the existing id as an Ok result.
        Finish();
    }
}
