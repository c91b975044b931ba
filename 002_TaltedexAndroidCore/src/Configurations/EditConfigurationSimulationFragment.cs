/*
 * Lets the user build a fake incoming call, SMS or MMS and run it through the real incoming
 * processors against the configuration being edited. The inputs are date, time, receiving SIM
 * subscription, sender contact, body and an attachment flag. The parent supplies the configuration
 * through AssembleConfiguration and reports every other section's completeness through
 * SetComplete; the call and message buttons stay disabled until all tracked sections are complete
 * and the inputs suit the action. A run either explains why the configuration would ignore the
 * event, offering to jump to the section that decides it, or shows the outgoing message it would
 * produce with its recipients. Missing phone-state or contacts permissions are requested through a
 * helper, and the pending retry or built result is kept, and saved across recreation, so the flow
 * continues once the permission is granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.BreakSchedules;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Messaging;
using Taltedex.Android.Core.Permissions;
using Taltedex.Android.Core.Simulation;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Subscriptions;

namespace Taltedex.Android.Core.Configurations
{
    /// <summary>
    /// Implements IPermissionRequestsAssistable so PermissionRequestsHelper can ask this fragment
    /// for rationale text and route its requests through Fragment.RequestPermissions, with any
    /// helper dialogs placed on the child fragment manager.
    /// </summary>
    internal class EditConfigurationSimulationFragment : EditConfigurationItemFragment, IPermissionRequestsAssistable
    {
        /// <summary>
        /// Carries the section chosen in a mitigating-section dialog to whoever subscribes to
        /// OnNavigateToSectionRequested.
        /// </summary>
        internal delegate void NavigateToSectionRequested(ConfigurationSection section);

        /// <summary>
        /// Signature of OnPermissionsUnlocked, raised after any request of this fragment ends with
        /// every requested permission granted.
        /// </summary>
        internal delegate void PermissionsUnlocked();

        /// <summary>
        /// The three request codes must stay distinct: OnRequestPermissionsResult and
        /// GetRequestPermissionRationale both dispatch on them, and a shared value would send a
        /// result to the wrong flow.
        /// </summary>
        private const int SubscriptionPermissionsRequestCode = 1;

        /// <summary>
        /// Used when a simulation throws a SecurityException before producing a result; which
        /// simulation to retry is held in awaitingPermissionsForCall.
        /// </summary>
        private const int PreSimulationMessagePermissionsRequestCode = 2;

        /// <summary>
        /// Used after a simulation succeeded but showing recipients' contact names needs
        /// ReadContacts.
        /// </summary>
        private const int PostSimulationMessagePermissionsRequestCode = 3;

        /// <summary>
        /// RestoreInstanceState and OnMitigatingConfigurationSectionDialogPositiveClick look
        /// dialogs up by the same tag values written as string literals, so a change to any tag
        /// here must be matched there.
        /// </summary>
        private const string DateTag = "dateTag";

        private const string TimeTag = "timeTag";

        private const string EditContactTag = "editContact";

        private const string MitigatingSectionTag = "mitigatingSection";

        /// <summary>
        /// The result dialog is shown under this tag but no handler is subscribed to it, so restore
        /// does not look it up.
        /// </summary>
        private const string SimulationMessageTag = "simulationMessage";

        private TextView instructionsView;

        private TextView errorView;

        private DatePickerView dateInputView;

        private TimePickerView timeInputView;

        /// <summary>
        /// Wraps both the unlock button and the subscription list; RefreshSubscriptionViews hides
        /// the whole container when at most one subscription exists and
        /// showSingleSubscriptionOption is false.
        /// </summary>
        private View subscriptionControlsContainer;

        private ImageButton subscriptionPermissionsUnlockButton;

        private LinearLayout subscriptionsContainer;

        private ImageButton addContactButton;

        private CardView contactCard;

        private ContactView contactView;

        private ImageButton callButton;

        private EditText messageInputView;

        /// <summary>
        /// When checked, the message is simulated as MMS with one placeholder attachment instead of
        /// SMS, and the check alone counts as content for enabling the message button.
        /// </summary>
        private CheckBox attachmentView;

        private ImageButton messageButton;

        private PermissionRequestsHelper permissionsHelper;

        /// <summary>
        /// Completeness of each other editor section, keyed by section; the fragment counts as
        /// complete only when every value is true. Seeded with defaults on first creation and
        /// rebuilt from the saved bundle afterwards.
        /// </summary>
        private Dictionary<ConfigurationSection, bool> sectionsStatus;

        /// <summary>
        /// Retry marker for the pre-simulation permission request: true retries SimulateCall, false
        /// retries SimulateMessage, null means nothing is pending. It is saved in the instance
        /// state so the retry survives recreation.
        /// </summary>
        private bool? awaitingPermissionsForCall;

        /// <summary>
        /// Result of a successful simulation, held while ReadContacts is requested so the result
        /// dialog can show contact names once granted; cleared when the result arrives, granted or
        /// not.
        /// </summary>
        private SimulationMessage awaitingPermissionsSimulationMessage;

        /// <summary>
        /// Turns true only after ReadPhoneState is granted through the unlock button; it keeps the
        /// subscription controls visible even with zero or one subscription, instead of hiding them
        /// and auto-selecting the single row.
        /// </summary>
        private bool showSingleSubscriptionOption;

        internal event NavigateToSectionRequested OnNavigateToSectionRequested;

        /// <summary>
        /// Set by the parent to copy the edited settings into a fresh Configuration; Assemble
        /// invokes it with no null check, so it must be assigned before either simulate button can
        /// be used.
        /// </summary>
        internal Action<Storage.Configuration> AssembleConfiguration { get; set; }

        protected override int ViewResourceLayout => Resource.Layout.EditConfigurationSimulationFragment;

        protected override int? BackViewResourceId => Resource.Id.EditConfigurationSimulationFragmentBack;

        protected override int DoneViewResourceId => Resource.Id.EditConfigurationSimulationFragmentNext;

        /// <summary>
        /// Gives the helper the child fragment manager, so its dialogs belong to this fragment
        /// rather than the activity.
        /// </summary>
        FragmentManager IPermissionRequestsAssistable.FragmentManager => ChildFragmentManager;

        internal event PermissionsUnlocked OnPermissionsUnlocked;

        /// <summary>
        /// Returns the id of the first checked row, or null when no row is checked or the list is
        /// empty. OnSubscriptionCheckedChange keeps at most one row checked, so the first checked
        /// row is the selection. Every child must be a CheckableSubscriptionView or the cast
        /// throws.
        /// </summary>
        private int? SelectedSubscriptionId
        {
            get
            {
                int childCount = subscriptionsContainer.ChildCount;
                for (int i = 0; i < childCount; i++)
                {
                    CheckableSubscriptionView checkableSubscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
                    if (checkableSubscriptionView.IsChecked)
                    {
                        return checkableSubscriptionView.SubscriptionId;
                    }
                }
                return null;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Created here, before any view exists, because RestoreInstanceState, run from
            // OnViewCreated, feeds saved state into it.
            permissionsHelper = new PermissionRequestsHelper(Context, this);
            sectionsStatus = new Dictionary<ConfigurationSection, bool>();
            // Every change of IsComplete, including those caused by SetComplete, recomputes the
            // buttons and the error text.
            OnIsCompleteChange += OnSimulateSectionIsCompleteChange;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // All view fields are looked up here, so they stay null until OnCreateView has run and
            // nothing that touches them may be called earlier.
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationSimulationFragmentInstructions);
            errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationSimulationFragmentError);
            dateInputView = view.FindViewById<DatePickerView>(Resource.Id.ConfigurationSimulateDateInput);
            timeInputView = view.FindViewById<TimePickerView>(Resource.Id.ConfigurationSimulateTimeInput);
            subscriptionControlsContainer = view.FindViewById(Resource.Id.EditConfigurationSimulationFragmentSubscriptionControlsContainer);
            subscriptionPermissionsUnlockButton = view.FindViewById<ImageButton>(Resource.Id.EditConfigurationSimulationFragmentSubscriptionPermissionsUnlock);
            subscriptionsContainer = view.FindViewById<LinearLayout>(Resource.Id.EditConfigurationSimulationFragmentSubscriptionSubscriptionsContainer);
            addContactButton = view.FindViewById<ImageButton>(Resource.Id.EditConfigurationSimulationFragmentAddContact);
            contactCard = view.FindViewById<CardView>(Resource.Id.EditConfigurationSimulationFragmentContactCard);
            contactView = view.FindViewById<ContactView>(Resource.Id.EditConfigurationSimulationFragmentContactView);
            callButton = view.FindViewById<ImageButton>(Resource.Id.EditConfigurationSimulationFragmentCallButton);
            messageInputView = view.FindViewById<EditText>(Resource.Id.EditConfigurationSimulationFragmentMessageInput);
            attachmentView = view.FindViewById<CheckBox>(Resource.Id.EditConfigurationSimulationFragmentAttachment);
            messageButton = view.FindViewById<ImageButton>(Resource.Id.EditConfigurationSimulationFragmentMessageButton);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // A null bundle means first creation and the defaults are filled in; otherwise saved
            // state is rebuilt, including subscription rows and handlers on dialogs that survived
            // recreation.
            if (savedInstanceState == null)
            {
                Initialize();
            }
            else
            {
                RestoreInstanceState(savedInstanceState);
            }
            // Click and change handlers are attached on every creation, new or restored, because
            // event subscriptions are not kept in the bundle.
            dateInputView.Click += OnDateInputClick;
            timeInputView.Click += OnTimeInputClick;
            subscriptionPermissionsUnlockButton.Click += SubscriptionPermissionsUnlockButtonClick;
            addContactButton.Click += OnAddContactButtonClick;
            contactCard.Click += OnContactCardClick;
            callButton.Click += OnCallButtonClick;
            messageInputView.AddTextChangedListener(new MessageContentTextWatcher(this));
            attachmentView.CheckedChange += OnAttachmentViewCheckedChange;
            messageButton.Click += OnMessageButtonClick;
            // Subscription rows are reconciled with the currently active SIMs before the button
            // states are computed, so restored rows get their details and new SIMs are appended.
            PopulateInstructions();
            RefreshSubscriptionViews();
            RefreshCompleteViews();
        }

        /// <summary>
        /// Defaults the simulated event to the current local date and time, truncated to the
        /// minute.
        /// </summary>
        private void Initialize()
        {
            InitializeSectionsStatus();
            DateTime now = DateTime.Now;
            dateInputView.Date = new global::Taltedex.Android.Core.BreakSchedules.Date(now.Year, now.Month, now.Day);
            timeInputView.Time = new global::Taltedex.Android.Core.BreakSchedules.Time(now.Hour, now.Minute);
        }

        private void PopulateInstructions()
        {
            string file = GetString(Resource.String.TroubleshootUrl);
            ISpanned instructions = Html.FromHtml(GetString(Resource.String.ConfigurationSimulateInstructionsFormat, file), FromHtmlOptions.ModeCompact);
            instructionsView.TextFormatted = instructions;
            instructionsView.MovementMethod = LinkMovementMethod.Instance;
        }

        /// <summary>
        /// Seeds one entry per section from Miscellaneous.DefautCompleteStatus. A section missing
        /// from this list is never checked by RefreshIsComplete, and Add throws if this runs twice
        /// on the same dictionary, so it is only called on first creation.
        /// </summary>
        private void InitializeSectionsStatus()
        {
            sectionsStatus.Add(ConfigurationSection.Name, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Name));
            sectionsStatus.Add(ConfigurationSection.Actions, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Actions));
            sectionsStatus.Add(ConfigurationSection.IncomingSubscriptions, Miscellaneous.DefautCompleteStatus(ConfigurationSection.IncomingSubscriptions));
            sectionsStatus.Add(ConfigurationSection.Scope, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Scope));
            sectionsStatus.Add(ConfigurationSection.FromContacts, Miscellaneous.DefautCompleteStatus(ConfigurationSection.FromContacts));
            sectionsStatus.Add(ConfigurationSection.FromGroups, Miscellaneous.DefautCompleteStatus(ConfigurationSection.FromGroups));
            sectionsStatus.Add(ConfigurationSection.ContactMatches, Miscellaneous.DefautCompleteStatus(ConfigurationSection.ContactMatches));
            sectionsStatus.Add(ConfigurationSection.ToSender, Miscellaneous.DefautCompleteStatus(ConfigurationSection.ToSender));
            sectionsStatus.Add(ConfigurationSection.ToContacts, Miscellaneous.DefautCompleteStatus(ConfigurationSection.ToContacts));
            sectionsStatus.Add(ConfigurationSection.ToGroups, Miscellaneous.DefautCompleteStatus(ConfigurationSection.ToGroups));
            sectionsStatus.Add(ConfigurationSection.OutgoingSubscription, Miscellaneous.DefautCompleteStatus(ConfigurationSection.OutgoingSubscription));
            sectionsStatus.Add(ConfigurationSection.StaticContent, Miscellaneous.DefautCompleteStatus(ConfigurationSection.StaticContent));
            sectionsStatus.Add(ConfigurationSection.DynamicContent, Miscellaneous.DefautCompleteStatus(ConfigurationSection.DynamicContent));
            sectionsStatus.Add(ConfigurationSection.CallNotificationContent, Miscellaneous.DefautCompleteStatus(ConfigurationSection.CallNotificationContent));
            sectionsStatus.Add(ConfigurationSection.SenderInfo, Miscellaneous.DefautCompleteStatus(ConfigurationSection.SenderInfo));
            sectionsStatus.Add(ConfigurationSection.Breaks, Miscellaneous.DefautCompleteStatus(ConfigurationSection.Breaks));
        }

        /// <summary>
        /// Mirrors OnSaveInstanceState key by key; a renamed key on either side silently loses that
        /// value or breaks the lookup.
        /// </summary>
        private void RestoreInstanceState(Bundle savedInstanceState)
        {
            Bundle permissionsHelperBundle = savedInstanceState.GetBundle("permissionsHelper");
            permissionsHelper.RestoreInstanceState(permissionsHelperBundle);
            // Restored as a nullable value so the "nothing pending" state is distinct from a
            // pending message retry.
            awaitingPermissionsForCall = Taltedex.Android.Core.Miscellaneous.GetNullableBoolean(savedInstanceState, "awaitingPermissionsForCall");
            Bundle simulationMessageBundle = savedInstanceState.GetBundle("awaitingPermissionsSimulationMessage");
            // The bundle exists only if a result was waiting on ReadContacts when state was saved.
            if (simulationMessageBundle != null)
            {
                SimulationMessage simulationMessage = new SimulationMessage();
                simulationMessage.FromBundle(simulationMessageBundle);
                awaitingPermissionsSimulationMessage = simulationMessage;
            }
            Bundle sectionsStatusBundle = savedInstanceState.GetBundle("sectionsStatus");
            // Each key is a section name written with ToString on save; Enum.Parse throws if a
            // saved name no longer matches an enum member.
            foreach (string key in sectionsStatusBundle.KeySet())
            {
                bool value = sectionsStatusBundle.GetBoolean(key);
                sectionsStatus[Enum.Parse<ConfigurationSection>(key)] = value;
            }
            // Dialogs brought back by the child fragment manager return without their C# event
            // handlers, so each one found by tag is reconnected to this fragment's callback.
            DatePickerDialogFragment dateDialog = Taltedex.Android.Core.Miscellaneous.FindFragmentByTag<DatePickerDialogFragment>(ChildFragmentManager, "dateTag");
            if (dateDialog != null)
            {
                dateDialog.OnDateSet += OnDatePicked;
            }
            TimePickerDialogFragment timeDialog = Taltedex.Android.Core.Miscellaneous.FindFragmentByTag<TimePickerDialogFragment>(ChildFragmentManager, "timeTag");
            if (timeDialog != null)
            {
                timeDialog.OnTimeSet += OnTimePicked;
            }
            showSingleSubscriptionOption = savedInstanceState.GetBoolean("showSingleSubscriptionOption");
            int[] subscriptionIds = savedInstanceState.GetIntArray("subscriptionsContainer");
            int? selectedSubscriptionId = Taltedex.Android.Core.Miscellaneous.GetNullableInt(savedInstanceState, "SelectedSubscriptionId");
            // Rows are recreated from their saved ids only, and RefreshSubscriptionViews later
            // fills in names and numbers for subscriptions still active. The saved selection is
            // rechecked by id; a null selection matches no row. Example: saved ids [3, 5] with
            // selection 5 rebuild two rows with only the second checked.
            foreach (int id in subscriptionIds)
            {
                CheckableSubscriptionView subscriptionView = new CheckableSubscriptionView(Context, id);
                AddCheckableSubscriptionView(subscriptionView);
                subscriptionView.IsChecked = (id == selectedSubscriptionId);
            }
            EditContactDialog editContactDialog = Taltedex.Android.Core.Miscellaneous.FindFragmentByTag<EditContactDialog>(ChildFragmentManager, "editContact");
            if (editContactDialog != null)
            {
                editContactDialog.OnContactEditComplete += OnEditContactComplete;
            }
            MitigatingConfigurationSectionDialogFragment mitigatingConfigurationSectionDialog = Taltedex.Android.Core.Miscellaneous.FindFragmentByTag<MitigatingConfigurationSectionDialogFragment>(ChildFragmentManager, "mitigatingSection");
            if (mitigatingConfigurationSectionDialog != null)
            {
                mitigatingConfigurationSectionDialog.OnPositiveClick += OnMitigatingConfigurationSectionDialogPositiveClick;
            }
        }

        private void AddCheckableSubscriptionView(CheckableSubscriptionView subscriptionView)
        {
            // -1 and -2 are the Android match-parent and wrap-content sizes, so each row spans the
            // container's width and fits its own height.
            subscriptionView.LayoutParameters = new ViewGroup.LayoutParams(-1, -2);
            // The same 4dp converted to pixels for the current density pads every side of the row.
            int dp = (int)Taltedex.Android.Core.Miscellaneous.DpToPx(Activity, 4f);
            subscriptionView.SetPadding(dp, dp, dp, dp);
            // Every row goes through this method so each one gets the single-selection handler.
            subscriptionView.OnCheckedChange += OnSubscriptionCheckedChange;
            subscriptionsContainer.AddView(subscriptionView);
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            // Computed again after the framework restores view state, since restored message text
            // or a restored attachment check can change which buttons are enabled.
            base.OnViewStateRestored(savedInstanceState);
            RefreshCompleteViews();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            Bundle permissionsHelperBundle = permissionsHelper.OnSaveInstanceState();
            outState.PutBundle("permissionsHelper", permissionsHelperBundle);
            Taltedex.Android.Core.Miscellaneous.PutNullableBoolean(outState, "awaitingPermissionsForCall", awaitingPermissionsForCall);
            // Written only when non-null; on restore an absent bundle means no result was pending.
            if (awaitingPermissionsSimulationMessage != null)
            {
                Bundle bundle = awaitingPermissionsSimulationMessage.ToBundle();
                outState.PutBundle("awaitingPermissionsSimulationMessage", bundle);
            }
            Bundle sectionsStatusBundle = new Bundle();
            // Section names are used as keys so RestoreInstanceState can parse them back into enum
            // values.
            foreach (ConfigurationSection key in sectionsStatus.Keys)
            {
                bool value = sectionsStatus[key];
                sectionsStatusBundle.PutBoolean(key.ToString(), value);
            }
            outState.PutBundle("sectionsStatus", sectionsStatusBundle);
            outState.PutBoolean("showSingleSubscriptionOption", showSingleSubscriptionOption);
            // Only the row ids are saved, in display order; the selected id is stored separately
            // and may be null.
            int childCount = subscriptionsContainer.ChildCount;
            int[] subscriptionIds = new int[childCount];
            for (int i = 0; i < childCount; i++)
            {
                CheckableSubscriptionView checkableSubscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
                subscriptionIds[i] = checkableSubscriptionView.SubscriptionId;
            }
            outState.PutIntArray("subscriptionsContainer", subscriptionIds);
            Taltedex.Android.Core.Miscellaneous.PutNullableInt(outState, "SelectedSubscriptionId", SelectedSubscriptionId);
        }

        private void OnDateInputClick(object sender, EventArgs e)
        {
            // Opens at the current value; the tag lets RestoreInstanceState find the dialog and
            // reconnect OnDatePicked if the fragment is recreated while it is open.
            DatePickerDialogFragment datePickerDialogFragment = new DatePickerDialogFragment(dateInputView.Date);
            datePickerDialogFragment.OnDateSet += OnDatePicked;
            datePickerDialogFragment.Show(ChildFragmentManager, "dateTag");
        }

        private void OnDatePicked(global::Taltedex.Android.Core.BreakSchedules.Date date)
        {
            dateInputView.Date = date;
        }

        private void OnTimeInputClick(object sender, EventArgs e)
        {
            // Opens at the current value under its tag, the same way as the date picker, so the
            // handler can be reconnected after recreation.
            TimePickerDialogFragment timePickerDialogFragment = new TimePickerDialogFragment(timeInputView.Time);
            timePickerDialogFragment.OnTimeSet += OnTimePicked;
            timePickerDialogFragment.Show(ChildFragmentManager, "timeTag");
        }

        private void OnTimePicked(global::Taltedex.Android.Core.BreakSchedules.Time time)
        {
            timeInputView.Time = time;
        }

        private void SubscriptionPermissionsUnlockButtonClick(object sender, EventArgs e)
        {
            // On a full grant OnRequestPermissionsResult sets showSingleSubscriptionOption and
            // rebuilds the rows.
            permissionsHelper.RequestPermissions(SubscriptionPermissionsRequestCode, new string[1] { global::Android.Manifest.Permission.ReadPhoneState });
        }

        private bool CheckPreSimulationMessagePermissions()
        {
            // Returns false when nothing is missing, so the caller rethrows its SecurityException
            // instead of waiting for a result that will never come; otherwise it returns the
            // helper's answer, which callers take as a request in progress.
            string[] neededPreSimulationMessagePermissions = GetNeededPreSimulationMessagePermissions();
            if (neededPreSimulationMessagePermissions.Length == 0)
            {
                return false;
            }
            return permissionsHelper.RequestPermissions(PreSimulationMessagePermissionsRequestCode, neededPreSimulationMessagePermissions);
        }

        private string[] GetNeededPreSimulationMessagePermissions()
        {
            List<string> list = new List<string>();
            // Only ReadPhoneState is considered before a simulation.
            if (ContextCompat.CheckSelfPermission(Context, global::Android.Manifest.Permission.ReadPhoneState) != Permission.Granted)
            {
                list.Add(global::Android.Manifest.Permission.ReadPhoneState);
            }
            return list.ToArray();
        }

        /// <summary>
        /// When it returns true, the message is already stored for the post-simulation request's handler.
        /// </summary>
        private bool CheckPostSimulationMessagePermissions(global::Taltedex.Android.Core.Simulation.SimulationMessage message)
        {
            // ReadContacts is needed only when some recipient carries a ContactId, because names
            // are looked up only for those recipients.
            string[] neededPostSimulationMessagePermissions = GetNeededPostSimulationMessagePermissions(message);
            if (neededPostSimulationMessagePermissions.Length == 0)
            {
                return false;
            }
            // Stored before requesting so the handler for this request code finds the message when
            // the result arrives.
            awaitingPermissionsSimulationMessage = message;
            return permissionsHelper.RequestPermissions(PostSimulationMessagePermissionsRequestCode, neededPostSimulationMessagePermissions);
        }

        private string[] GetNeededPostSimulationMessagePermissions(global::Taltedex.Android.Core.Simulation.SimulationMessage message)
        {
            List<string> list = new List<string>();
            if (ContextCompat.CheckSelfPermission(Context, global::Android.Manifest.Permission.ReadContacts) != Permission.Granted && message.Recipients.Any(r => r.ContactId.HasValue))
            {
                list.Add(global::Android.Manifest.Permission.ReadContacts);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Called by the helper for a permission in a request; each request code has exactly one
        /// expected permission and any other pairing throws, so adding a permission to a request
        /// needs a matching branch here.
        /// </summary>
        public string GetRequestPermissionRationale(int requestCode, string permission)
        {
            if (requestCode == SubscriptionPermissionsRequestCode && permission == global::Android.Manifest.Permission.ReadPhoneState)
            {
                return GetString(Resource.String.ConfigurationSimulateReadPhoneStateRationale);
            }
            if (requestCode == PreSimulationMessagePermissionsRequestCode && permission == global::Android.Manifest.Permission.ReadPhoneState)
            {
                return GetString(Resource.String.PreSimulationMessageReadPhoneStatePermissionRationale);
            }
            if (requestCode == PostSimulationMessagePermissionsRequestCode && permission == global::Android.Manifest.Permission.ReadContacts)
            {
                return GetString(Resource.String.MessageReadContactsPermissionRationale);
            }
            throw new InvalidOperationException("Unexpected permission rationale requested");
        }

        public void RequestPermissions(int requestCode, string[] permissions)
        {
            // Adapts the helper's (code, permissions) order to Fragment.RequestPermissions, which
            // takes (permissions, code); the platform answers through OnRequestPermissionsResult.
            RequestPermissions(permissions, requestCode);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // An empty result means the request was interrupted, which counts as refusal.
            bool allGranted = grantResults.Length != 0;
            // A single refusal makes the whole request count as refused. Example: results
            // [Granted, Denied] leave allGranted false.
            foreach (Permission grantResult in grantResults)
            {
                if (grantResult != Permission.Granted)
                {
                    allGranted = false;
                    break;
                }
            }
            switch (requestCode)
            {
                // Only a grant changes the flag; after a refusal the unlock button stays visible
                // for another try.
                case SubscriptionPermissionsRequestCode:
                    if (allGranted)
                    {
                        showSingleSubscriptionOption = true;
                    }
                    break;
                case PreSimulationMessagePermissionsRequestCode:
                    if (allGranted)
                    {
                        // Reruns the same simulation that hit the SecurityException, which now
                        // builds its inputs afresh from the current views.
                        if (awaitingPermissionsForCall.Value)
                        {
                            SimulateCall();
                        }
                        else
                        {
                            SimulateMessage();
                        }
                    }
                    // Cleared on grant and refusal alike, so a refused request drops the pending
                    // retry.
                    awaitingPermissionsForCall = null;
                    break;
                case PostSimulationMessagePermissionsRequestCode:
                    if (allGranted)
                    {
                        // Shows the result parked by CheckPostSimulationMessagePermissions; after
                        // a refusal it is dropped without being shown.
                        ShowSimulationMessageDialogFragment(awaitingPermissionsSimulationMessage);
                    }
                    awaitingPermissionsSimulationMessage = null;
                    break;
                default:
                    // An unknown code throws rather than being ignored.
                    throw new InvalidOperationException("Unexpected request code");
            }
            // Rows are rebuilt and the parent notified only after a full grant, and after the
            // retry above has already run.
            if (allGranted)
            {
                OnPermissionsChanged();
                this.OnPermissionsUnlocked?.Invoke();
            }
        }

        /// <summary>
        /// Internal so the parent can also call it when permissions change elsewhere; only the
        /// subscription rows depend on permissions here.
        /// </summary>
        internal void OnPermissionsChanged()
        {
            RefreshSubscriptionViews();
        }

        /// <summary>
        /// Keeps a single selection: when a row becomes checked, every other row is unchecked.
        /// Unchecking a row does nothing else, so the user can end with no row selected, and then
        /// no subscription id is passed to the processors.
        /// </summary>
        private void OnSubscriptionCheckedChange(CheckableSubscriptionView subscriptionView, bool isChecked)
        {
            if (!subscriptionView.IsChecked)
            {
                return;
            }
            int childCount = subscriptionsContainer.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                CheckableSubscriptionView checkableSubscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
                if (checkableSubscriptionView != subscriptionView)
                {
                    checkableSubscriptionView.IsChecked = false;
                }
            }
        }

        private void OnAddContactButtonClick(object sender, EventArgs e)
        {
            LaunchEditContactDialog();
        }

        private void OnContactCardClick(object sender, EventArgs e)
        {
            // The card is visible only when a contact exists, so the editor always opens prefilled
            // with that contact.
            LaunchEditContactDialog(contactView.Entity);
        }

        /// <summary>
        /// Both overloads use the same tag and completion handler, so a restored dialog is
        /// reconnected the same way whether it was adding or editing.
        /// </summary>
        private void LaunchEditContactDialog()
        {
            EditContactDialog editContactDialog = new EditContactDialog();
            editContactDialog.OnContactEditComplete += OnEditContactComplete;
            editContactDialog.Show(ChildFragmentManager, "editContact");
        }

        private void LaunchEditContactDialog(global::Taltedex.Android.Core.Contacts.Contact contact)
        {
            EditContactDialog editContactDialog = new EditContactDialog(contact.Id, contact.Name, contact.Resource);
            editContactDialog.OnContactEditComplete += OnEditContactComplete;
            editContactDialog.Show(ChildFragmentManager, "editContact");
        }

        private void OnEditContactComplete(long? id, string name, string resource)
        {
            // A new entity built from the dialog's values replaces the old one instead of changing
            // it.
            global::Taltedex.Android.Core.Contacts.Contact entity = new global::Taltedex.Android.Core.Contacts.Contact
            {
                Id = id,
                Name = name,
                Resource = resource
            };
            contactView.Entity = entity;
            addContactButton.Visibility = ViewStates.Gone;
            contactCard.Visibility = ViewStates.Visible;
            // Whether a contact exists and whether its resource is an email decide which buttons
            // are enabled, so the states are recomputed after every edit.
            RefreshCompleteViews();
        }

        /// <summary>
        /// Gathers every simulation input in one place. The configuration starts with Id 0 and
        /// IsActive true before the parent fills in the rest. The chosen date and time are read as
        /// local time with zero seconds and converted to Unix milliseconds; for example, 10:30 on a
        /// device at offset +02:00 becomes the instant 08:30 UTC of that day.
        /// </summary>
        private (global::Taltedex.Android.Core.Storage.Configuration configuration, long messageTimestamp, int? subscriptionId, string sender, string body, bool hasAttachment) Assemble()
        {
            global::Taltedex.Android.Core.Storage.Configuration configuration = new global::Taltedex.Android.Core.Storage.Configuration
            {
                Id = 0L,
                IsActive = true
            };
            // The parent's callback fills this configuration in place; nothing is returned.
            AssembleConfiguration(configuration);
            global::Taltedex.Android.Core.BreakSchedules.Date date = dateInputView.Date;
            global::Taltedex.Android.Core.BreakSchedules.Time time = timeInputView.Time;
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, 0);
            // The DateTime has an unspecified kind, so DateTimeOffset applies the device's local
            // offset in force on that date.
            DateTimeOffset dateTimeOffset = new DateTimeOffset(dateTime);
            long messageTimestamp = dateTimeOffset.ToUnixTimeMilliseconds();
            int? selectedSubscriptionId = SelectedSubscriptionId;
            // The contact's resource is the sender; with no contact set this dereference throws,
            // and the disabled buttons keep the normal flow from reaching it.
            string resource = contactView.Entity.Resource;
            string body = messageInputView.Text;
            bool isChecked = attachmentView.Checked;
            return (configuration: configuration, messageTimestamp: messageTimestamp, subscriptionId: selectedSubscriptionId, sender: resource, body: body, hasAttachment: isChecked);
        }

        /// <summary>
        /// Maps each ignore reason to its explanation string and the section the user would change
        /// to get a different outcome; for example, BreakScheduleTargeting points to Breaks and
        /// SenderNotTargeted to Scope. NoTargetedRecipients is rejected as impossible in a
        /// simulation, and any unlisted value throws, so a new cause needs a case here.
        /// </summary>
        private (int messageId, ConfigurationSection mitigatingSection) ProcessIgnoredMessageCause(IgnoredMessageCause cause)
        {
            switch (cause)
            {
                case IgnoredMessageCause.NoSmsTargeting:
                    return (messageId: Resource.String.IgnoredMessageCauseNoSmsTargeting, mitigatingSection: ConfigurationSection.Actions);
                case IgnoredMessageCause.NoMmsTargeting:
                    return (messageId: Resource.String.IgnoredMessageCauseNoMmsTargeting, mitigatingSection: ConfigurationSection.Actions);
                case IgnoredMessageCause.NoCallTargeting:
                    return (messageId: Resource.String.IgnoredMessageCauseNoCallTargeting, mitigatingSection: ConfigurationSection.Actions);
                case IgnoredMessageCause.IncomingSubscriptionNotTargeted:
                    return (messageId: Resource.String.IgnoredMessageCauseSubscriptionIdNotTargeted, mitigatingSection: ConfigurationSection.IncomingSubscriptions);
                case IgnoredMessageCause.BreakScheduleTargeting:
                    return (messageId: Resource.String.IgnoredMessageCauseBreakScheduleTargeting, mitigatingSection: ConfigurationSection.Breaks);
                case IgnoredMessageCause.SenderNotTargeted:
                    return (messageId: Resource.String.IgnoredMessageCauseSenderNotTargeted, mitigatingSection: ConfigurationSection.Scope);
                case IgnoredMessageCause.SubstringNotTargeting:
                    return (messageId: Resource.String.IgnoredMessageCauseSubstringNotTargeting, mitigatingSection: ConfigurationSection.DynamicContent);
                case IgnoredMessageCause.NoTargetedRecipients:
                    throw new ArgumentException("Unexpected cause under simulation scenario");
                default:
                    throw new ArgumentException("Unexpected cause");
            }
        }

        private void ShowMitigatingConfigurationSectionDialog(int titleResource, int contentResource, ConfigurationSection mitigatingSection)
        {
            string title = GetString(titleResource);
            string content = GetString(contentResource);
            string positiveButtonText = GetString(Resource.String.Ok);
            string negativeButtonText = GetString(Resource.String.Cancel);
            // The dialog stores mitigatingSection itself, so the positive-click handler can read
            // it back later even after recreation.
            MitigatingConfigurationSectionDialogFragment mitigatingConfigurationSectionDialogFragment = new MitigatingConfigurationSectionDialogFragment(mitigatingSection, title, content, positiveButtonText, negativeButtonText);
            mitigatingConfigurationSectionDialogFragment.OnPositiveClick += OnMitigatingConfigurationSectionDialogPositiveClick;
            mitigatingConfigurationSectionDialogFragment.Show(ChildFragmentManager, "mitigatingSection");
        }

        private void OnCallButtonClick(object s, EventArgs e)
        {
            SimulateCall();
        }

        /// <summary>
        /// Runs the configuration against a simulated incoming call from the contact at the chosen
        /// time; the body and attachment inputs are discarded for calls.
        /// </summary>
        private void SimulateCall()
        {
            var (configuration, messageTimestamp, subscriptionId, sender, _, _) = Assemble();
            global::Taltedex.Android.Core.Messaging.IgnoredMessageCause ignoredMessageCause;
            global::Taltedex.Android.Core.Storage.Message message;
            IncomingCallProcessor incomingCallProcessor = new IncomingCallProcessor(Context);
            // The processor either returns an ignore cause with a message or throws; the two
            // exception kinds below stop the run.
            try
            {
                (ignoredMessageCause, message) = incomingCallProcessor.Process(configuration, subscriptionId, sender, messageTimestamp);
            }
            catch (global::Taltedex.Android.Core.Messaging.IncomingSmsLikeProcessor.InactiveSubscriptionException)
            {
                // An inactive subscription is explained and points the user at the outgoing
                // subscription section.
                ShowMitigatingConfigurationSectionDialog(Resource.String.SimulationMessageErrorDialogTitle, Resource.String.SimulationMessageErrorInactiveSubscription, ConfigurationSection.OutgoingSubscription);
                return;
            }
            catch (Java.Lang.SecurityException)
            {
                // A SecurityException means a runtime permission is missing. If a request was
                // started, the retry target is recorded and the run ends here; if nothing was
                // missing, the exception propagates unchanged.
                if (CheckPreSimulationMessagePermissions())
                {
                    awaitingPermissionsForCall = true;
                    return;
                }
                throw;
            }
            // The default cause value marks a call that was not ignored; any other value is
            // explained and paired with the section to change.
            if (ignoredMessageCause != default)
            {
                var (messageId, mitigatingSection) = ProcessIgnoredMessageCause(ignoredMessageCause);
                ShowMitigatingConfigurationSectionDialog(Resource.String.IgnoredMessageCauseTitle, messageId, mitigatingSection);
            }
            else
            {
                OnSimulationResult(message);
            }
        }

        private void OnMitigatingConfigurationSectionDialogPositiveClick()
        {
            // Looks the dialog up by tag instead of capturing it, so the click also works for a
            // dialog recreated after restore; the section is carried by the dialog itself.
            MitigatingConfigurationSectionDialogFragment mitigatingConfigurationSectionDialogFragment = Taltedex.Android.Core.Miscellaneous.FindFragmentByTag<MitigatingConfigurationSectionDialogFragment>(ChildFragmentManager, "mitigatingSection");
            this.OnNavigateToSectionRequested?.Invoke(mitigatingConfigurationSectionDialogFragment.Section);
        }

        private void OnAttachmentViewCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Checking the attachment can turn a message with no text into a sendable one, so the
            // buttons are recomputed.
            RefreshCompleteViews();
        }

        private void OnMessageButtonClick(object s, EventArgs e)
        {
            SimulateMessage();
        }

        private void SimulateMessage()
        {
            // Uses the same inputs as a call plus the body and attachment flag; the flag chooses
            // SMS or MMS. The two processors take the subscription id and sender in different
            // argument orders.
            var (configuration, messageTimestamp, subscriptionId, sender, body, hasAttachment) = Assemble();
            global::Taltedex.Android.Core.Messaging.IgnoredMessageCause ignoredMessageCause;
            global::Taltedex.Android.Core.Storage.Message message;
            try
            {
                if (!hasAttachment)
                {
                    IncomingSmsProcessor incomingSmsProcessor = new IncomingSmsProcessor(Context);
                    (ignoredMessageCause, message) = incomingSmsProcessor.Process(configuration, sender, body, subscriptionId, messageTimestamp);
                }
                else
                {
                    // The MMS gets exactly one attachment with a localized file name and empty
                    // content type and location.
                    IncomingMmsProcessor incomingMmsProcessor = new IncomingMmsProcessor(Context);
                    global::Taltedex.Android.Core.Storage.Message.Attachment attachment = new global::Taltedex.Android.Core.Storage.Message.Attachment
                    {
                        FileName = GetString(Resource.String.SimulatedMessageAttachmentFileName),
                        ContentType = string.Empty,
                        Location = string.Empty
                    };
                    (ignoredMessageCause, message) = incomingMmsProcessor.Process(configuration, subscriptionId, sender, body, messageTimestamp, new[] { attachment });
                }
            }
            catch (global::Taltedex.Android.Core.Messaging.IncomingSmsLikeProcessor.InactiveSubscriptionException)
            {
                ShowMitigatingConfigurationSectionDialog(Resource.String.SimulationMessageErrorDialogTitle, Resource.String.SimulationMessageErrorInactiveSubscription, ConfigurationSection.OutgoingSubscription);
                return;
            }
            catch (Java.Lang.SecurityException)
            {
                // Same handling as in SimulateCall, except that false records a message retry.
                if (CheckPreSimulationMessagePermissions())
                {
                    awaitingPermissionsForCall = false;
                    return;
                }
                throw;
            }
            // As for calls, the default cause means the message was not ignored.
            if (ignoredMessageCause != default)
            {
                var (messageId, mitigatingSection) = ProcessIgnoredMessageCause(ignoredMessageCause);
                ShowMitigatingConfigurationSectionDialog(Resource.String.IgnoredMessageCauseTitle, messageId, mitigatingSection);
            }
            else
            {
                OnSimulationResult(message);
            }
        }

        /// <summary>
        /// Flattens SMS, MMS and email recipients, in that order, into one list keeping only each
        /// contact's id and resource, and sets HasAttachment when the result carries any
        /// attachment. Example: 2 SMS recipients and 1 email recipient give a 3-item list with the
        /// SMS ones first.
        /// </summary>
        private void OnSimulationResult(global::Taltedex.Android.Core.Storage.Message message)
        {
            List<global::Taltedex.Android.Core.Simulation.SimulationMessageRecipient> list = new List<global::Taltedex.Android.Core.Simulation.SimulationMessageRecipient>();
            foreach (global::Taltedex.Android.Core.Storage.Message.SmsRecipient smsRecipient in message.SmsRecipients)
            {
                list.Add(new global::Taltedex.Android.Core.Simulation.SimulationMessageRecipient
                {
                    ContactId = smsRecipient.Contact.ContactId,
                    ContactResource = smsRecipient.Contact.Resource
                });
            }
            foreach (global::Taltedex.Android.Core.Storage.Message.MmsRecipient mmsRecipient in message.MmsRecipients)
            {
                list.Add(new global::Taltedex.Android.Core.Simulation.SimulationMessageRecipient
                {
                    ContactId = mmsRecipient.Contact.ContactId,
                    ContactResource = mmsRecipient.Contact.Resource
                });
            }
            foreach (global::Taltedex.Android.Core.Storage.Message.EmailRecipient emailRecipient in message.EmailRecipients)
            {
                list.Add(new global::Taltedex.Android.Core.Simulation.SimulationMessageRecipient
                {
                    ContactId = emailRecipient.Contact.ContactId,
                    ContactResource = emailRecipient.Contact.Resource
                });
            }
            global::Taltedex.Android.Core.Simulation.SimulationMessage simulationMessage = new global::Taltedex.Android.Core.Simulation.SimulationMessage
            {
                Content = message.Content,
                HasAttachment = (message.Attachments.Length != 0),
                Recipients = list.ToArray()
            };
            // When ReadContacts is needed the result is parked until the permission answer
            // arrives; otherwise it is shown at once.
            if (CheckPostSimulationMessagePermissions(simulationMessage))
            {
                awaitingPermissionsSimulationMessage = simulationMessage;
            }
            else
            {
                ShowSimulationMessageDialogFragment(simulationMessage);
            }
        }

        private void ShowSimulationMessageDialogFragment(global::Taltedex.Android.Core.Simulation.SimulationMessage simulationMessage)
        {
            // Looks up a display name through the content resolver for each recipient with a
            // ContactId, writing it into the recipient objects; recipients without an id are shown
            // with no name. This lookup is the reason ReadContacts is checked first.
            foreach (global::Taltedex.Android.Core.Simulation.SimulationMessageRecipient recipient in simulationMessage.Recipients)
            {
                if (recipient.ContactId.HasValue)
                {
                    recipient.ContactName = Taltedex.Android.Core.Contacts.Miscellaneous.GetContactName(Context.ContentResolver, recipient.ContactId.Value);
                }
            }
            new SimulationMessageDialogFragment(simulationMessage).Show(ChildFragmentManager, "simulationMessage");
        }

        internal void SetComplete(ConfigurationSection section, bool isComplete)
        {
            // Called by the parent when another section's completeness changes; an unknown section
            // is added, a known one overwritten.
            sectionsStatus[section] = isComplete;
            RefreshIsComplete();
        }

        /// <summary>
        /// True only when every entry is true; an empty dictionary yields true. Assigning
        /// IsComplete lets the handler subscribed in OnCreate recompute the views.
        /// </summary>
        private void RefreshIsComplete()
        {
            bool isComplete = true;
            foreach (ConfigurationSection key in sectionsStatus.Keys)
            {
                if (!sectionsStatus[key])
                {
                    isComplete = false;
                    break;
                }
            }
            IsComplete = isComplete;
        }

        private void OnSimulateSectionIsCompleteChange(bool oldValue, bool newValue)
        {
            RefreshCompleteViews();
        }

        /// <summary>
        /// While any section is incomplete both buttons are disabled and the error text shows.
        /// Otherwise calling needs a contact whose resource is not an email, and messaging needs a
        /// contact plus non-empty text or the attachment box. Example: complete, email contact,
        /// empty text, attachment checked gives call disabled and message enabled.
        /// </summary>
        private void RefreshCompleteViews()
        {
            bool isIncomplete = !IsComplete;
            bool hasContact = contactView.Entity != null;
            if (isIncomplete)
            {
                errorView.Visibility = ViewStates.Visible;
                callButton.Enabled = false;
                messageButton.Enabled = false;
            }
            else
            {
                errorView.Visibility = ViewStates.Gone;
                bool hasContent = !string.IsNullOrEmpty(messageInputView.Text) || attachmentView.Checked;
                callButton.Enabled = (hasContact && !Taltedex.Android.Core.Contacts.Miscellaneous.IsEmail(contactView.Entity.Resource));
                messageButton.Enabled = (hasContact && hasContent);
            }
            // Either the add button or the contact card is shown, never both.
            if (!hasContact)
            {
                addContactButton.Visibility = ViewStates.Visible;
                contactCard.Visibility = ViewStates.Gone;
            }
            else
            {
                addContactButton.Visibility = ViewStates.Gone;
                contactCard.Visibility = ViewStates.Visible;
            }
        }

        private void RefreshSubscriptionViews()
        {
            // Without ReadPhoneState only the unlock button shows; existing rows stay in the
            // container but hidden.
            if (ContextCompat.CheckSelfPermission(Context, global::Android.Manifest.Permission.ReadPhoneState) != Permission.Granted)
            {
                subscriptionControlsContainer.Visibility = ViewStates.Visible;
                subscriptionPermissionsUnlockButton.Visibility = ViewStates.Visible;
                subscriptionsContainer.Visibility = ViewStates.Gone;
                return;
            }
            subscriptionPermissionsUnlockButton.Visibility = ViewStates.Gone;
            subscriptionsContainer.Visibility = ViewStates.Visible;
            // Active subscriptions are merged into the rows by id: unknown ids are appended, known
            // rows get fresh details, and rows for subscriptions no longer active are kept. A null
            // list leaves the rows unchanged.
            IList<SubscriptionInfo> activeSubscriptionInfoList = ((SubscriptionManager)Context.GetSystemService("telephony_subscription_service")).ActiveSubscriptionInfoList;
            if (activeSubscriptionInfoList != null)
            {
                foreach (SubscriptionInfo item in activeSubscriptionInfoList)
                {
                    int subscriptionId = item.SubscriptionId;
                    CheckableSubscriptionView checkableSubscriptionView = FindCheckableSubscriptionView(subscriptionId);
                    if (checkableSubscriptionView == null)
                    {
                        checkableSubscriptionView = new CheckableSubscriptionView(Context, subscriptionId);
                        AddCheckableSubscriptionView(checkableSubscriptionView);
                    }
                    checkableSubscriptionView.DisplayName = item.DisplayName;
                    checkableSubscriptionView.PhoneNumber = item.Number;
                    checkableSubscriptionView.Carrier = item.CarrierName;
                    checkableSubscriptionView.Icc = item.IccId;
                }
            }
            int childCount = subscriptionsContainer.ChildCount;
            // With zero or one row and no explicit unlock, the controls are hidden and a single
            // row is auto-selected so its id still reaches the processors; two or more rows always
            // show the picker. Example: one SIM with permission granted before opening hides the
            // controls and checks that SIM.
            if (childCount < 2)
            {
                if (!showSingleSubscriptionOption)
                {
                    subscriptionControlsContainer.Visibility = ViewStates.Gone;
                    if (childCount == 1)
                    {
                        ((CheckableSubscriptionView)subscriptionsContainer.GetChildAt(0)).IsChecked = true;
                    }
                }
                else
                {
                    subscriptionControlsContainer.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                subscriptionControlsContainer.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Linear search by subscription id; returns null when no row matches.
        /// </summary>
        private CheckableSubscriptionView FindCheckableSubscriptionView(int subscriptionId)
        {
            int childCount = subscriptionsContainer.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                CheckableSubscriptionView checkableSubscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
                if (checkableSubscriptionView.SubscriptionId == subscriptionId)
                {
                    return checkableSubscriptionView;
                }
            }
            return null;
        }

        /// <summary>
        /// Java.Lang.Object is the base needed to implement a Java listener interface from C#. Only
        /// OnTextChanged does work: it recomputes the buttons on every edit so the message button
        /// follows whether the body is empty; the other two callbacks are required by ITextWatcher
        /// and left empty.
        /// </summary>
        private class MessageContentTextWatcher : Java.Lang.Object, ITextWatcher
        {
            private readonly EditConfigurationSimulationFragment host;

            internal MessageContentTextWatcher(EditConfigurationSimulationFragment host)
            {
                this.host = host;
            }

            public void AfterTextChanged(IEditable s)
            {
            }

            public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
            {
            }

            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
            {
                host.RefreshCompleteViews();
            }
        }
    }
}
