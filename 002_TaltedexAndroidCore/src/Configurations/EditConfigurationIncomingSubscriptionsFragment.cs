/*
 * Lets the user pick which active SIM subscriptions a configuration listens on for incoming
 * messages and calls, or all of them. Without the phone-state permission it shows an unlock button
 * that requests the permission through PermissionRequestsHelper. Once granted, it shows one
 * checkable row per active subscription beside an "all" checkbox. Checking a row clears "all", and
 * checking "all" clears every row. Every change updates isDirty, the error line and the inherited
 * IsComplete, then raises OnSubscriptionsChange. The host loads a stored selection with LoadResult
 * and reads it back with FetchResult, where an empty array means all subscriptions, and the rows,
 * selection and flags survive recreation through the saved bundle.
 */
using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.Subscriptions;
using Taltedex.Android.Core.Permissions;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.CompoundButton;

namespace Taltedex.Android.Core.Configurations;

/// <summary>
/// Implements IPermissionRequestsAssistable so PermissionRequestsHelper, which is given this
/// fragment, gets the child fragment manager, the rationale text and a way to issue the system
/// request.
/// </summary>
internal class EditConfigurationIncomingSubscriptionsFragment : EditConfigurationItemFragment, IPermissionRequestsAssistable
{
#region UI

        private TextView instructionsView;

        private TextView errorView;

        private View permissionsContainer;

        private View optionsContainer;

        private ImageButton permissionsUnlockButton;

        private CheckBox allSubscriptionsOptionCheckBox;

        private View allSubscriptionsOptionTextView;

        /// <summary>
        /// Holds only CheckableSubscriptionView children: every loop over it casts each child to
        /// that type, in the order the rows were added.
        /// </summary>
        private LinearLayout subscriptionsContainer;

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationIncomingSubscriptionsFragment;

        protected override int? BackViewResourceId => Resource.Id.EditConfigurationIncomingSubscriptionsFragmentBack;

        protected override int DoneViewResourceId => Resource.Id.EditConfigurationIncomingSubscriptionsFragmentNext;

#endregion

#region Permissions

        /// <summary>
        /// This is the only request code the fragment issues; OnRequestPermissionsResult throws for
        /// any other.
        /// </summary>
        private const int PermissionsRequestCode = 1;

        private PermissionRequestsHelper permissionsHelper;

        FragmentManager IPermissionRequestsAssistable.FragmentManager => ChildFragmentManager;

#endregion

#region Models

        /// <summary>
        /// The setter refreshes the instruction text at once, so it needs instructionsView, which
        /// is found in OnCreateView.
        /// </summary>
        internal ConfigurationActionsMode ActionsMode
        {
                get
                {
                        return actionsMode;
                }

                set
                {
                        actionsMode = value;

                        RefreshInstructionsView();
                }
        }

        /// <summary>
        /// Checked on every read rather than cached, so a permission granted or revoked elsewhere
        /// shows up at the next refresh.
        /// </summary>
        private bool HasPermissions => ContextCompat.CheckSelfPermission(Context!, global::Android.Manifest.Permission.ReadPhoneState) == Permission.Granted;

        /// <summary>
        /// Counts rows, not active SIMs, so rows restored from the bundle or added by LoadResult
        /// for inactive ids also count.
        /// </summary>
        private bool HasMultipleSubscriptions => subscriptionsContainer.ChildCount > 1;

        /// <summary>
        /// An empty array encodes "all subscriptions" when the all box is checked, but it is also
        /// returned when nothing is checked; IsErrored tells the two cases apart. Example: rows 3
        /// and 7 with only 7 checked and the all box clear gives [7].
        /// </summary>
        private int[] SelectedSubscriptionIds
        {
                get
                {
                        if (allSubscriptionsOptionCheckBox.Checked)
                        {
                                return [];
                        }

                        List<int> subscriptionIds = [];

                        for (int i = 0, c = subscriptionsContainer.ChildCount; i < c; i++)
                        {
                                CheckableSubscriptionView subscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i)!;

                                if (subscriptionView.IsChecked)
                                {
                                        subscriptionIds.Add(subscriptionView.SubscriptionId);
                                }
                        }

                        return subscriptionIds.ToArray();
                }
        }

        /// <summary>
        /// An error only once permission is granted: with the all box clear and no row checked, no
        /// subscription would be chosen. Without permission the rows are hidden, so no error is
        /// shown.
        /// </summary>
        private bool IsErrored
        {
                get
                {
                        if (!HasPermissions)
                        {
                                return false;
                        }

                        if (allSubscriptionsOptionCheckBox.Checked)
                        {
                                return false;
                        }

                        if (SelectedSubscriptionIds.Length != 0)
                        {
                                return false;
                        }

                        return true;
                }
        }

        /// <summary>
        /// False only when permission is granted, nothing was changed, at most one row exists and
        /// no row is checked. For example, a single-SIM phone left on the default all-subscriptions
        /// choice gives false.
        /// </summary>
        internal override bool IsEnabled => !HasPermissions || isDirty || HasMultipleSubscriptions || SelectedSubscriptionIds.Length != 0 || IsErrored;

        /// <summary>
        /// Set by any checkbox change or a full permission grant, and never cleared here; it is
        /// saved and restored with the bundle.
        /// </summary>
        private bool isDirty;

        private ConfigurationActionsMode actionsMode;

#endregion

        public override void OnCreate(Bundle? savedInstanceState)
        {
                base.OnCreate(savedInstanceState);

                // Created here because RestoreInstanceState, called later from OnViewCreated,
                // restores the helper's own saved state into it.
                permissionsHelper = new PermissionRequestsHelper(Context!, this);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
                // The base inflates ViewResourceLayout and finds the back and done views; the
                // lookups below expect the layout to contain every id.
                View view = base.OnCreateView(inflater, container, savedInstanceState)!;

                instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationIncomingSubscriptionsFragmentInstructions)!;
                errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationIncomingSubscriptionsFragmentError)!;
                permissionsContainer = view.FindViewById<View>(Resource.Id.EditConfigurationIncomingSubscriptionsFragmentPermissionsContainer)!;
                optionsContainer = view.FindViewById<View>(Resource.Id.EditConfigurationIncomingSubscriptionsFragmentOptionsContainer)!;
                permissionsUnlockButton = view.FindViewById<ImageButton>(Resource.Id.EditConfigurationIncomingSubscriptionsFragmentPermissionsUnlock)!;
                allSubscriptionsOptionCheckBox = view.FindViewById<CheckBox>(Resource.Id.EditConfigurationIncomingSubscriptionsFragmentAllSubscriptionsCheck)!;
                allSubscriptionsOptionTextView = view.FindViewById<View>(Resource.Id.EditConfigurationIncomingSubscriptionsAllSubscriptionsOptionText)!;
                subscriptionsContainer = view.FindViewById<LinearLayout>(Resource.Id.EditConfigurationIncomingSubscriptionsFragmentSubscriptionsContainer)!;

                return view;
        }

        public override void OnViewCreated(View view, Bundle? savedInstanceState)
        {
                base.OnViewCreated(view, savedInstanceState);

                // State is applied before the handlers are attached below, so restoring or
                // defaulting the all box raises no change events and does not touch isDirty.
                if (savedInstanceState != null)
                {
                        RestoreInstanceState(savedInstanceState);
                }
                else
                {
                        // A fresh screen defaults to both messages and calls, on all
                        // subscriptions.
                        ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;

                        allSubscriptionsOptionCheckBox.Checked = true;
                }

                permissionsUnlockButton!.Click += OnPermissionsUnlockClick;
                allSubscriptionsOptionCheckBox!.CheckedChange += OnAllSubscriptionsCheckedChange;
                allSubscriptionsOptionTextView!.Click += OnAllSubscriptionsOptionTextViewClick;

                RefreshInstructionsView();
                RefreshErrorView();
                RefreshOptionViews();
                // Runs after any restore, so rows rebuilt from the bundle are matched by id and
                // refreshed with current carrier data rather than added twice.
                AddActiveSubscriptions();
                RefreshIsComplete();
        }

        /// <summary>
        /// Rebuilds rows from the saved id list in saved order, then rechecks those in the saved
        /// selection. Their display fields stay unset until AddActiveSubscriptions fills them for
        /// ids that are still active.
        /// </summary>
        private void RestoreInstanceState(Bundle bundle)
        {
                Bundle? permissionsHelperBundle = bundle.GetBundle("permissionsHelper")!;
                permissionsHelper.RestoreInstanceState(permissionsHelperBundle);

                ActionsMode = (ConfigurationActionsMode)bundle.GetInt("ActionsMode");

                allSubscriptionsOptionCheckBox.Checked = bundle.GetBoolean("allSubscriptionsOptionCheckBox");

                int[] subscriptionIds = bundle.GetIntArray("subscriptionsContainer")!;
                int[] selectedSubscriptionIds = bundle.GetIntArray("SelectedSubscriptionIds")!;

                foreach (int subscriptionId in subscriptionIds)
                {
                        CheckableSubscriptionView subscriptionView = new(Context!, subscriptionId);

                        AddCheckableSubscriptionView(subscriptionView);

                        subscriptionView.IsChecked = selectedSubscriptionIds.Contains(subscriptionId);
                }

                isDirty = bundle.GetBoolean("isDirty");
        }

        /// <summary>
        /// Saves every row id in container order and, separately, the checked subset, so
        /// RestoreInstanceState can rebuild the same rows with the same checks. With the all box
        /// checked, the subset saves as empty.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
                base.OnSaveInstanceState(outState);

                Bundle bundle = permissionsHelper.OnSaveInstanceState()!;
                outState.PutBundle("permissionsHelper", bundle);

                outState.PutInt("ActionsMode", (int)ActionsMode);

                outState.PutBoolean("allSubscriptionsOptionCheckBox", allSubscriptionsOptionCheckBox.Checked);

                int subscriptionViewsCount = subscriptionsContainer.ChildCount;
                int[] subscriptionIds = new int[subscriptionViewsCount];

                for (int i = 0; i < subscriptionViewsCount; i++)
                {
                        CheckableSubscriptionView subscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i)!;
                        subscriptionIds[i] = subscriptionView.SubscriptionId;
                }

                outState.PutIntArray("subscriptionsContainer", subscriptionIds);
                outState.PutIntArray("SelectedSubscriptionIds", SelectedSubscriptionIds);
                outState.PutBoolean("isDirty", isDirty);
        }

        /// <summary>
        /// Picks one of six strings from the messages flag, the calls flag and the permission
        /// state. The messages-and-calls text is also the fallback when neither flag is set.
        /// Example: Messages|Calls without permission fails both early checks and shows the
        /// disabled messages-and-calls text.
        /// </summary>
        private void RefreshInstructionsView()
        {
                ConfigurationActionsMode actionsMode = ActionsMode;
                bool incomingMessages = actionsMode.HasFlag(ConfigurationActionsMode.Messages);
                bool incomingCalls = actionsMode.HasFlag(ConfigurationActionsMode.Calls);
                bool hasPermissions = HasPermissions;

                if (incomingMessages && !incomingCalls)
                {
                        if (hasPermissions)
                        {
                                instructionsView.SetText(Resource.String.ConfigurationIncomingSubscriptionsInstructionsPermissionsEnabledMessagesOnly);
                        }
                        else
                        {
                                instructionsView.SetText(Resource.String.ConfigurationIncomingSubscriptionsInstructionsPermissionsDisabledMessagesOnly);
                        }

                        return;
                }

                if (!incomingMessages && incomingCalls)
                {
                        if (hasPermissions)
                        {
                                instructionsView.SetText(Resource.String.ConfigurationIncomingSubscriptionsInstructionsPermissionsEnabledCallsOnly);
                        }
                        else
                        {
                                instructionsView.SetText(Resource.String.ConfigurationIncomingSubscriptionsInstructionsPermissionsDisabledCallsOnly);
                        }

                        return;
                }

                if (hasPermissions)
                {
                        instructionsView.SetText(Resource.String.ConfigurationIncomingSubscriptionsInstructionsPermissionsEnabledMessagesAndCalls);
                }
                else
                {
                        instructionsView.SetText(Resource.String.ConfigurationIncomingSubscriptionsInstructionsPermissionsDisabledMessagesAndCalls);
                }
        }

        private void RefreshErrorView()
        {
                errorView.Visibility = IsErrored ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Shows either the permission prompt or the selection options, never both.
        /// </summary>
        private void RefreshOptionViews()
        {
                if (!HasPermissions)
                {
                        permissionsContainer.Visibility = ViewStates.Visible;
                        optionsContainer.Visibility = ViewStates.Gone;

                        return;
                }

                permissionsContainer.Visibility = ViewStates.Gone;
                optionsContainer.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Does nothing without permission or when the system returns a null list. Each active
        /// subscription reuses an existing row with the same id or appends a new one, then its
        /// display name, number, carrier and ICC id are refreshed, so calling this again adds no
        /// second row for an id already shown.
        /// </summary>
        private void AddActiveSubscriptions()
        {
                if (HasPermissions)
                {
                        SubscriptionManager? subscriptionManager = (SubscriptionManager?)Context!.GetSystemService(global::Android.Content.Context.TelephonySubscriptionService);
                        IList<SubscriptionInfo>? subscriptionInfos = subscriptionManager!.ActiveSubscriptionInfoList;

                        if (subscriptionInfos != null)
                        {
                                foreach (SubscriptionInfo subscriptionInfo in subscriptionInfos!)
                                {
                                        int subscriptionId = subscriptionInfo.SubscriptionId;
                                        CheckableSubscriptionView? subscriptionView = FindCheckableSubscriptionView(subscriptionId);

                                        if (subscriptionView == null)
                                        {
                                                subscriptionView = new(Context!, subscriptionId);

                                                AddCheckableSubscriptionView(subscriptionView);
                                        }

                                        subscriptionView.DisplayName = subscriptionInfo.DisplayName;
                                        subscriptionView.PhoneNumber = subscriptionInfo.Number;
                                        subscriptionView.Carrier = subscriptionInfo.CarrierName;
                                        subscriptionView.Icc = subscriptionInfo.IccId;
                                }
                        }
                }
        }

        /// <summary>
        /// Rows from all three creation paths come through here, so each gets full width, 4 dp
        /// padding on every side and the selection handler before being appended at the end.
        /// </summary>
        private void AddCheckableSubscriptionView(CheckableSubscriptionView subscriptionView)
        {
                subscriptionView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                int padding = (int)Core.Miscellaneous.DpToPx(Activity!, 4);
                subscriptionView.SetPadding(padding, padding, padding, padding);

                subscriptionView.OnCheckedChange += OnSubscriptionCheckedChange;

                subscriptionsContainer.AddView(subscriptionView);
        }

        /// <summary>
        /// IsComplete is the inverse of IsErrored; the base setter raises OnIsCompleteChange only
        /// when the value flips.
        /// </summary>
        private void RefreshIsComplete()
        {
                IsComplete = !IsErrored;
        }

        private void OnPermissionsUnlockClick(object? sender, EventArgs e)
        {
                // Routed through the helper, which was given this fragment as its
                // IPermissionRequestsAssistable.
                permissionsHelper!.RequestPermissions(PermissionsRequestCode, [global::Android.Manifest.Permission.ReadPhoneState]);
        }

        /// <summary>
        /// Only the phone-state permission is requested here, so any other permission throws.
        /// </summary>
        public string? GetRequestPermissionRationale(int requestCode, string permission)
        {
                if (permission == global::Android.Manifest.Permission.ReadPhoneState)
                {
                        return GetString(Resource.String.ConfigurationIncomingSubscriptionsReadPhoneStateRationale);
                }

                throw new InvalidOperationException("Unexpected permission rationale requested");
        }

        /// <summary>
        /// Adapts the interface's argument order to Fragment.RequestPermissions, which takes the
        /// permissions first.
        /// </summary>
        public void RequestPermissions(int requestCode, string[] permissions)
        {
                RequestPermissions(permissions, requestCode);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
                if (requestCode == PermissionsRequestCode)
                {
                        // An empty result, such as a cancelled request, or any single denial returns
                        // and leaves the view unchanged.
                        if (grantResults!.Length == 0)
                        {
                                return;
                        }
                        foreach (Permission grantResult in grantResults!)
                        {
                                if (grantResult != Permission.Granted)
                                {
                                        return;
                                }
                        }

                        // A grant counts as a change, so IsEnabled stays true afterwards. The
                        // refresh lists the now-readable subscriptions before listeners hear of
                        // the unlock.
                        isDirty = true;

                        OnPermissionsChanged();

                        OnPermissionsUnlocked?.Invoke();
                        return;
                }

                // Any request code other than PermissionsRequestCode throws rather than being
                // ignored.
                throw new InvalidOperationException("Unexpected request code");
        }

        /// <summary>
        /// Runs the same refresh sequence as OnViewCreated. Unlike the grant path in
        /// OnRequestPermissionsResult, calling it directly does not set isDirty.
        /// </summary>
        internal void OnPermissionsChanged()
        {
                RefreshInstructionsView();
                RefreshErrorView();
                RefreshOptionViews();
                AddActiveSubscriptions();
                RefreshIsComplete();
        }

        /// <summary>
        /// A tap on the label toggles the box; its CheckedChange handler then does the rest.
        /// </summary>
        private void OnAllSubscriptionsOptionTextViewClick(object? sender, EventArgs e)
        {
                allSubscriptionsOptionCheckBox.Checked = !allSubscriptionsOptionCheckBox.Checked;
        }

        /// <summary>
        /// Checking "all" unchecks every row, while unchecking it leaves the rows alone. Rows
        /// unchecked here cannot flip the all box back, because OnSubscriptionCheckedChange only
        /// clears it when a row becomes checked. Either way the change is marked dirty, the error
        /// line and IsComplete are refreshed, and listeners are notified.
        /// </summary>
        private void OnAllSubscriptionsCheckedChange(object? sender, CheckedChangeEventArgs eventArgs)
        {
                if (allSubscriptionsOptionCheckBox.Checked)
                {
                        for (int i = 0, c = subscriptionsContainer.ChildCount; i < c; i++)
                        {
                                CheckableSubscriptionView subscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i)!;
                                subscriptionView.IsChecked = false;
                        }
                }

                isDirty = true;

                RefreshErrorView();
                RefreshIsComplete();

                OnSubscriptionsChange?.Invoke();
        }

        /// <summary>
        /// Checking a row clears "all", which runs OnAllSubscriptionsCheckedChange if the box was
        /// checked. Unchecking a row leaves "all" alone. Example: with only row 7 checked,
        /// unchecking it leaves no selection, so the error line appears and IsComplete turns false.
        /// </summary>
        private void OnSubscriptionCheckedChange(CheckableSubscriptionView subscriptionView, bool isChecked)
        {
                if (isChecked)
                {
                        allSubscriptionsOptionCheckBox.Checked = false;
                }

                isDirty = true;

                RefreshErrorView();
                RefreshIsComplete();

                OnSubscriptionsChange?.Invoke();
        }

        /// <summary>
        /// Empty means all subscriptions, the same encoding LoadResult accepts.
        /// </summary>
        internal int[] FetchResult()
        {
                return SelectedSubscriptionIds;
        }

        /// <summary>
        /// Lists active subscriptions first so stored ids match existing rows; an id with no active
        /// subscription gets a row carrying only its id. An empty result selects "all". When the
        /// all box value actually changes here, its CheckedChange handler runs, which marks the
        /// screen dirty and raises OnSubscriptionsChange.
        /// </summary>
        internal void LoadResult(int[] result)
        {
                AddActiveSubscriptions();

                if (result.Length == 0)
                {
                        allSubscriptionsOptionCheckBox.Checked = true;
                }
                else
                {
                        allSubscriptionsOptionCheckBox.Checked = false;

                        foreach (int subscriptionId in result)
                        {
                                CheckableSubscriptionView? subscriptionView = FindCheckableSubscriptionView(subscriptionId);

                                if (subscriptionView == null)
                                {
                                        subscriptionView = new(Context!, subscriptionId);

                                        AddCheckableSubscriptionView(subscriptionView);
                                }

                                subscriptionView.IsChecked = true;
                        }
                }

                RefreshInstructionsView();
                RefreshErrorView();
                RefreshOptionViews();
                RefreshIsComplete();
        }

        /// <summary>
        /// Linear scan in container order; returns the first row with the id, or null when none
        /// matches.
        /// </summary>
        private CheckableSubscriptionView? FindCheckableSubscriptionView(int subscriptionId)
        {
                for (int i = 0, c = subscriptionsContainer.ChildCount; i < c; i++)
                {
                        CheckableSubscriptionView subscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i)!;

                        if (subscriptionView.SubscriptionId == subscriptionId)
                        {
                                return subscriptionView;
                        }
                }

                return null;
        }

        internal delegate void PermissionsUnlocked();

        internal delegate void SubscriptionsChange();

        /// <summary>
        /// Raised only after every result of this fragment's own permission request is granted.
        /// </summary>
        internal event PermissionsUnlocked? OnPermissionsUnlocked;

        /// <summary>
        /// Raised after any change to the all box or a row, once the error line and IsComplete are
        /// refreshed.
        /// </summary>
        internal event SubscriptionsChange? OnSubscriptionsChange;
}
