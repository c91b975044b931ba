/*
 * Lets the user pick which SIM subscription outgoing actions use, or choose the
 * incoming-subscription option instead. OnCreateView binds the views. OnViewCreated then restores
 * or defaults the state, wires the handlers and fills the list from active subscriptions once
 * READ_PHONE_STATE is granted. The permission flow goes through PermissionRequestsHelper and ends
 * in OnRequestPermissionsResult. The incoming checkbox and the subscription views act as one
 * exclusive choice, and each change refreshes the error view and IsComplete and raises
 * OnSubscriptionChange. FetchResult and LoadResult move the choice out and in as a nullable
 * subscription id, and LoadResult treats null as the incoming option.
 */
using System;
using Android;
using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Taltedex.Android.Core.Permissions;
using Taltedex.Android.Core.Subscriptions;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Configurations
{
	class EditConfigurationOutgoingSubscriptionFragment : EditConfigurationItemFragment, IPermissionRequestsAssistable
	{
		// Implementation

		#region Constants

		const int PermissionsRequestCode = 1;

		#endregion

		#region Fields

		/// <summary>
		/// Created in OnCreate, so it already exists when OnViewCreated hands it a saved bundle.
		/// </summary>
		PermissionRequestsHelper permissionsHelper;

		TextView instructionsView;
		TextView errorView;

		View permissionsContainer;
		View optionsContainer;

		ImageButton permissionsUnlockButton;
		CheckBox incomingSubscriptionOptionCheckBox;
		View incomingSubscriptionOptionTextView;
		/// <summary>
		/// Holds only CheckableSubscriptionView children, since several members cast every child to
		/// that type; its child order is the order written by OnSaveInstanceState.
		/// </summary>
		LinearLayout subscriptionsContainer;

		/// <summary>
		/// Set by every user change to the choice and by a granted permission; once set, IsEnabled
		/// returns true unless email-exclusive mode is on.
		/// </summary>
		bool isDirty;

		#endregion

		#region Events

		internal delegate void PermissionsUnlocked();
		/// <summary>
		/// Raised only after a granted permission result, once OnPermissionsChanged has refreshed
		/// the views.
		/// </summary>
		internal event PermissionsUnlocked OnPermissionsUnlocked;

		internal delegate void SubscriptionChange();
		/// <summary>
		/// Raised after each toggle of the incoming checkbox or a subscription view, after the
		/// error view and IsComplete have been refreshed.
		/// </summary>
		internal event SubscriptionChange OnSubscriptionChange;

		#endregion

		#region Properties

		protected override int ViewResourceLayout => Resource.Layout.EditConfigurationOutgoingSubscriptionFragment;
		protected override int? BackViewResourceId => Resource.Id.EditConfigurationOutgoingSubscriptionFragmentBack;
		protected override int DoneViewResourceId => Resource.Id.EditConfigurationOutgoingSubscriptionFragmentNext;

		FragmentManager IPermissionRequestsAssistable.FragmentManager => ChildFragmentManager;

		#endregion

		#region Configuration properties

		bool isExclusiveToEmailsModeEnabled;

		internal bool IsExclusiveToEmailsModeEnabled
		{
			get => isExclusiveToEmailsModeEnabled;
			// The refresh calls use the view fields, so this setter needs OnCreateView to have
			// run; it adds no subscriptions, so the list is left as it is.
			set
			{
				isExclusiveToEmailsModeEnabled = value;

				RefreshInstructionsView();
				RefreshErrorView();
				RefreshOptionViews();
				RefreshIsComplete();
			}
		}

		ConfigurationActionsMode actionsMode;

		internal ConfigurationActionsMode ActionsMode
		{
			get => actionsMode;
			// Only the instruction text depends on the mode, so no other refresh is needed.
			set
			{
				actionsMode = value;
				RefreshInstructionsView();
			}
		}

		#endregion

		#region Implementation properties

		/// <summary>
		/// Checked on each access, so a permission granted or revoked elsewhere shows up at the
		/// next refresh.
		/// </summary>
		bool HasPermissions => ContextCompat.CheckSelfPermission(Context, Manifest.Permission.ReadPhoneState) == Permission.Granted;
		/// <summary>
		/// Counts views, not active SIMs, so bare views made from saved or loaded ids count too.
		/// </summary>
		bool HasMultipleSubscriptions => subscriptionsContainer.ChildCount > 1;

		int? SelectedSubscriptionId
		{
			// The checkbox wins over any view. Otherwise the first checked view in child order
			// gives the id, and if no view is checked the result is null, the same value as the
			// checkbox case.
			get
			{
				if (incomingSubscriptionOptionCheckBox.Checked)
				{
					return null;
				}

				int lastSubscriptionIndex = subscriptionsContainer.ChildCount;

				for (int i = 0; i < lastSubscriptionIndex; i++)
				{
					var subscriptionItem = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);

					if (subscriptionItem.IsChecked)
					{
						return subscriptionItem.SubscriptionId;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// True only when permission is held, email-exclusive mode is off, the incoming box is
		/// clear and no subscription is checked; without permission a missing choice is not
		/// reported.
		/// </summary>
		bool IsErrored
		{
			get
			{
				if (!HasPermissions)
				{
					return false;
				}
				if (IsExclusiveToEmailsModeEnabled)
				{
					return false;
				}
				if (incomingSubscriptionOptionCheckBox.Checked)
				{
					return false;
				}
				if (SelectedSubscriptionId.HasValue)
				{
					return false;
				}

				return true;
			}
		}

		internal override bool IsEnabled
		{
			// Disabled in email-exclusive mode. With permission, no user change, at most one
			// subscription view and none checked, the result follows IsErrored: false with the
			// default checked incoming box, true once the box is cleared. Every other case is
			// enabled.
			get
			{
				if (IsExclusiveToEmailsModeEnabled)
				{
					return false;
				}

				if
				(
					HasPermissions &&
					!isDirty &&
					!HasMultipleSubscriptions &&
					!SelectedSubscriptionId.HasValue
				)
				{
					return IsErrored;
				}

				return true;
			}
		}

		#endregion

		#region Lifecycle

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Needs Context, so it is made here; OnViewCreated later passes it any saved bundle.
			permissionsHelper = new PermissionRequestsHelper(Context, this);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			instructionsView = view.FindViewById<TextView>(Resource.Id.EditConfigurationOutgoingSubscriptionFragmentInstructions);
			errorView = view.FindViewById<TextView>(Resource.Id.EditConfigurationOutgoingSubscriptionFragmentError);
			permissionsContainer = view.FindViewById<View>(Resource.Id.EditConfigurationOutgoingSubscriptionFragmentPermissionsContainer);
			optionsContainer = view.FindViewById<View>(Resource.Id.EditConfigurationOutgoingSubscriptionFragmentOptionsContainer);
			permissionsUnlockButton = view.FindViewById<ImageButton>(Resource.Id.EditConfigurationOutgoingSubscriptionFragmentPermissionsUnlock);
			incomingSubscriptionOptionCheckBox = view.FindViewById<CheckBox>(Resource.Id.EditConfigurationOutgoingSubscriptionFragmentIncomingSubscriptionCheck);
			incomingSubscriptionOptionTextView = view.FindViewById<View>(Resource.Id.EditConfigurationOutgoingSubscriptionIncomingSubscriptionOptionText);
			subscriptionsContainer = view.FindViewById<LinearLayout>(Resource.Id.EditConfigurationOutgoingSubscriptionFragmentSubscriptionsContainer);

			return view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// Both paths set the checkbox before its CheckedChange handler is attached below, so
			// neither marks the fragment dirty or raises OnSubscriptionChange.
			if (savedInstanceState != null)
			{
				RestoreInstanceState(savedInstanceState);
			}
			else
			{
				ActionsMode = ConfigurationActionsMode.Messages | ConfigurationActionsMode.Calls;
				incomingSubscriptionOptionCheckBox.Checked = true;
			}

			permissionsUnlockButton.Click += OnPermissionsUnlockClick;
			incomingSubscriptionOptionCheckBox.CheckedChange += OnIncomingSubscriptionCheckedChange;
			incomingSubscriptionOptionTextView.Click += OnIncomingSubscriptionOptionTextViewClick;

			RefreshInstructionsView();
			RefreshErrorView();
			RefreshOptionViews();
			// Runs after restore, so active subscriptions fill in the details of restored views
			// with the same id instead of adding duplicates.
			AddActiveSubscriptions();
			RefreshIsComplete();
		}

		void RestoreInstanceState(Bundle bundle)
		{
			var permissionsHelperBundle = bundle.GetBundle(nameof(permissionsHelper));
			permissionsHelper.RestoreInstanceState(permissionsHelperBundle);

			// The property setters run their refreshes here, which works because OnCreateView has
			// already bound the views.
			ActionsMode = (ConfigurationActionsMode)bundle.GetInt(nameof(ActionsMode));
			IsExclusiveToEmailsModeEnabled = bundle.GetBoolean(nameof(IsExclusiveToEmailsModeEnabled));
			incomingSubscriptionOptionCheckBox.Checked = bundle.GetBoolean(nameof(incomingSubscriptionOptionCheckBox));

			var savedSubscriptionIds = bundle.GetIntArray(nameof(subscriptionsContainer));
			var savedSelectedSubscriptionId = bundle.GetNullableInt(nameof(SelectedSubscriptionId));
			// Views come back in saved order with only their id; names, numbers and carriers are
			// filled in later by AddActiveSubscriptions for ids that are still active.
			foreach (var savedSubscriptionId in savedSubscriptionIds)
			{
				var savedSubscriptionView = new CheckableSubscriptionView(Context, savedSubscriptionId);
				AddCheckableSubscriptionView(savedSubscriptionView);

				savedSubscriptionView.IsChecked = savedSubscriptionId == savedSelectedSubscriptionId;
			}

			// Read after the views are rebuilt, so the saved value stands even if checking a view
			// raised OnSubscriptionCheckedChange, which sets isDirty.
			isDirty = bundle.GetBoolean(nameof(isDirty));
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			var permissionsHelperBundle = permissionsHelper.OnSaveInstanceState();
			outState.PutBundle(nameof(permissionsHelper), permissionsHelperBundle);

			outState.PutInt(nameof(ActionsMode), (int)ActionsMode);
			outState.PutBoolean(nameof(IsExclusiveToEmailsModeEnabled), IsExclusiveToEmailsModeEnabled);
			outState.PutBoolean(nameof(incomingSubscriptionOptionCheckBox), incomingSubscriptionOptionCheckBox.Checked);

			// Ids are stored in child order, and the selection is saved separately as a nullable
			// int that is null when the incoming box is checked or nothing is checked.
			int numSubscriptions = subscriptionsContainer.ChildCount;
			var savedSubscriptionIds = new int[numSubscriptions];
			for (int i = 0; i < numSubscriptions; i++)
			{
				var subscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
				savedSubscriptionIds[i] = subscriptionView.SubscriptionId;
			}

			outState.PutIntArray(nameof(subscriptionsContainer), savedSubscriptionIds);
			outState.PutNullableInt(nameof(SelectedSubscriptionId), SelectedSubscriptionId);
			outState.PutBoolean(nameof(isDirty), isDirty);
		}

		#endregion

		#region Private

		/// <summary>
		/// Messages alone or Calls alone each pick their own string, while both flags, or neither,
		/// fall through to the messages-and-calls text; each of the three comes in a
		/// permission-granted and a permission-missing form.
		/// </summary>
		void RefreshInstructionsView()
		{
			// Email-exclusive mode overrides both the mode flags and the permission state.
			if (IsExclusiveToEmailsModeEnabled)
			{
				instructionsView.SetText(Resource.String.ConfigurationOutgoingSubscriptionInstructionsExclusiveToEmail);
				return;
			}

			var actionsMode = ActionsMode;

			bool includesMessages = actionsMode.HasFlag(ConfigurationActionsMode.Messages);
			bool includesCalls = actionsMode.HasFlag(ConfigurationActionsMode.Calls);

			bool hasPermissions = HasPermissions;

			if (includesMessages && !includesCalls)
			{
				if (hasPermissions)
				{
					instructionsView.SetText(Resource.String.ConfigurationOutgoingSubscriptionInstructionsPermissionsEnabledMessagesOnly);
				}
				else
				{
					instructionsView.SetText(Resource.String.ConfigurationOutgoingSubscriptionInstructionsPermissionsDisabledMessagesOnly);
				}
			}
			else if (!includesMessages && includesCalls)
			{
				if (hasPermissions)
				{
					instructionsView.SetText(Resource.String.ConfigurationOutgoingSubscriptionInstructionsPermissionsEnabledCallsOnly);
				}
				else
				{
					instructionsView.SetText(Resource.String.ConfigurationOutgoingSubscriptionInstructionsPermissionsDisabledCallsOnly);
				}
			}
			else
			{
				if (hasPermissions)
				{
					instructionsView.SetText(Resource.String.ConfigurationOutgoingSubscriptionInstructionsPermissionsEnabledMessagesAndCalls);
				}
				else
				{
					instructionsView.SetText(Resource.String.ConfigurationOutgoingSubscriptionInstructionsPermissionsDisabledMessagesAndCalls);
				}
			}
		}

		void RefreshErrorView()
		{
			// Uses Gone rather than Invisible, so the hidden error takes no layout space.
			bool visible = IsErrored;
			errorView.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
		}
		/// <summary>
		/// Three states: email-exclusive mode hides both containers, granted permission shows only
		/// the options, and missing permission shows only the unlock container.
		/// </summary>
		void RefreshOptionViews()
		{
			if (IsExclusiveToEmailsModeEnabled)
			{
				permissionsContainer.Visibility = ViewStates.Gone;
				optionsContainer.Visibility = ViewStates.Gone;
			}
			else if (HasPermissions)
			{
				permissionsContainer.Visibility = ViewStates.Gone;
				optionsContainer.Visibility = ViewStates.Visible;
			}
			else
			{
				permissionsContainer.Visibility = ViewStates.Visible;
				optionsContainer.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Does nothing without permission. Each active subscription reuses the view with the same
		/// id if one exists, so repeat calls refresh details rather than adding duplicates; views
		/// whose ids are no longer active are kept.
		/// </summary>
		void AddActiveSubscriptions()
		{
			if (HasPermissions)
			{
				// Inside the Taltedex.Android namespace a bare Android would resolve to
				// Taltedex.Android, so global:: is needed to reach the platform Context.
				var subscriptionManager = (SubscriptionManager)Context.GetSystemService(global::Android.Content.Context.TelephonySubscriptionService);
				var subscriptions = subscriptionManager.ActiveSubscriptionInfoList;

				// The platform list may be null; in that case nothing is added.
				if (subscriptions != null)
				{
					foreach (var subscription in subscriptions)
					{
						var subscriptionId = subscription.SubscriptionId;

						var subscriptionView = FindCheckableSubscriptionView(subscriptionId);

						if (subscriptionView == null)
						{
							subscriptionView = new CheckableSubscriptionView(Context, subscriptionId);
							AddCheckableSubscriptionView(subscriptionView);
						}

						subscriptionView.DisplayName = subscription.DisplayName;
						subscriptionView.PhoneNumber = subscription.Number;
						subscriptionView.Carrier = subscription.CarrierName;
						subscriptionView.Icc = subscription.IccId;
					}
				}
			}
		}

		/// <summary>
		/// The width matches the container and the height wraps its content, with 4 dp of padding
		/// converted to pixels for the screen density. The change handler is attached before the
		/// view is added, so later checks, as in restore and LoadResult, reach
		/// OnSubscriptionCheckedChange.
		/// </summary>
		void AddCheckableSubscriptionView(CheckableSubscriptionView subscriptionView)
		{
			subscriptionView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			var dpPadding = (int)Core.Miscellaneous.DpToPx(Activity, 4);
			subscriptionView.SetPadding(dpPadding, dpPadding, dpPadding, dpPadding);
			subscriptionView.OnCheckedChange += OnSubscriptionCheckedChange;

			subscriptionsContainer.AddView(subscriptionView);
		}

		void RefreshIsComplete()
		{
			// Mirrors the error state: a chosen subscription, the incoming option, email-exclusive
			// mode or missing permission all count as complete.
			IsComplete = !IsErrored;
		}

		#endregion

		#region Event handlers

		void OnPermissionsUnlockClick(object sender, EventArgs e)
		{
			// Routed through the helper; the outcome comes back in OnRequestPermissionsResult with
			// this request code.
			permissionsHelper.RequestPermissions(PermissionsRequestCode, new[] { Manifest.Permission.ReadPhoneState });
		}

		public string GetRequestPermissionRationale(int requestCode, string permission)
		{
			// Only READ_PHONE_STATE is ever requested here, so any other permission throws.
			if (permission == Manifest.Permission.ReadPhoneState)
			{
				return GetString(Resource.String.ConfigurationOutgoingSubscriptionReadPhoneStateRationale);
			}

			// Unexpected caller error
			throw new InvalidOperationException("Unexpected permission rationale requested");
		}

		public void RequestPermissions(int requestCode, string[] permissions)
		{
			// The Fragment method takes the permissions first and the code second, so the
			// arguments are swapped here.
			base.RequestPermissions(permissions, requestCode);
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
			// External processing complete
			if (requestCode == PermissionsRequestCode)
			{
				// Any denied entry aborts with no refresh, and so does an empty result array, as from
				// a cancelled request.
				if (grantResults.Length == 0)
				{
					return;
				}
				foreach (var grantResult in grantResults)
				{
					if (grantResult != Permission.Granted)
					{
						// Does not have permission
						return;
					}
				}

				// Has permission
				isDirty = true;
				// isDirty is set before the refresh, so IsEnabled then returns true even when
				// there is just one subscription to pick.
				OnPermissionsChanged();
				OnPermissionsUnlocked?.Invoke();
			}
			// Unexpected caller error
			else
			{
				throw new InvalidOperationException("Unexpected request code");
			}
		}

		#region Permissions

		/// <summary>
		/// Rebuilds every permission-dependent part in turn: the text, the error view, the
		/// containers, the subscription list and IsComplete.
		/// </summary>
		internal void OnPermissionsChanged()
		{
			RefreshInstructionsView();
			RefreshErrorView();
			RefreshOptionViews();
			AddActiveSubscriptions();
			RefreshIsComplete();
		}

		#endregion

		void OnIncomingSubscriptionOptionTextViewClick(object sender, EventArgs e)
		{
			// Toggling the box raises OnIncomingSubscriptionCheckedChange, which does the rest of
			// the work.
			incomingSubscriptionOptionCheckBox.Checked = !incomingSubscriptionOptionCheckBox.Checked;
		}

		void OnIncomingSubscriptionCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs eventArgs)
		{
			// Checking the box clears every subscription view, while clearing it changes no view,
			// so nothing stays selected until a subscription is picked.
			if (incomingSubscriptionOptionCheckBox.Checked)
			{
				int lastSubscriptionIndex = subscriptionsContainer.ChildCount;
				for (int i = 0; i < lastSubscriptionIndex; i++)
				{
					var subscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
					subscriptionView.IsChecked = false;
				}
			}

			isDirty = true;
			RefreshErrorView();
			RefreshIsComplete();
			OnSubscriptionChange?.Invoke();
		}

		void OnSubscriptionCheckedChange(CheckableSubscriptionView subscriptionView, bool isChecked)
		{
			// Works like radio buttons: checking one view clears the incoming box and every other
			// view, while unchecking a view changes nothing else. For example, with A checked,
			// checking B clears A and the box, and SelectedSubscriptionId becomes B's id.
			if (subscriptionView.IsChecked)
			{
				incomingSubscriptionOptionCheckBox.Checked = false;

				int lastSubscriptionIndex = subscriptionsContainer.ChildCount;
				for (int i = 0; i < lastSubscriptionIndex; i++)
				{
					var aSubscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
					if (aSubscriptionView != subscriptionView)
					{
						aSubscriptionView.IsChecked = false;
					}
				}
			}

			isDirty = true;
			RefreshErrorView();
			RefreshIsComplete();
			OnSubscriptionChange?.Invoke();
		}

		#endregion

		#region Configuration management

		/// <summary>
		/// Null in email-exclusive mode, when the incoming box is checked, or when nothing is
		/// selected; LoadResult turns null back into the incoming option.
		/// </summary>
		internal int? FetchResult()
		{
			if (IsExclusiveToEmailsModeEnabled)
			{
				return null;
			}

			return SelectedSubscriptionId;
		}

		internal void LoadResult(int? result)
		{
			// Active subscriptions are added first, so a stored id that is still active reuses its
			// filled-in view; an inactive id gets a bare view holding only the id.
			AddActiveSubscriptions();

			if (!result.HasValue)
			{
				incomingSubscriptionOptionCheckBox.Checked = true;
			}
			else
			{
				incomingSubscriptionOptionCheckBox.Checked = false;

				var subscriptionId = result.Value;

				var subscriptionView = FindCheckableSubscriptionView(subscriptionId);

				if (subscriptionView == null)
				{
					subscriptionView = new CheckableSubscriptionView(Context, subscriptionId);
					AddCheckableSubscriptionView(subscriptionView);
				}

				subscriptionView.IsChecked = true;
			}

			RefreshInstructionsView();
			RefreshErrorView();
			RefreshOptionViews();
			RefreshIsComplete();
		}

		/// <summary>
		/// Linear search over the children; returns null when no view has the id.
		/// </summary>
		CheckableSubscriptionView FindCheckableSubscriptionView(int subscriptionId)
		{
			int numSubscriptions = subscriptionsContainer.ChildCount;
			for (int i = 0; i < numSubscriptions; i++)
			{
				var subscriptionView = (CheckableSubscriptionView)subscriptionsContainer.GetChildAt(i);
				if (subscriptionView.SubscriptionId == subscriptionId)
				{
					return subscriptionView;
				}
			}

			return null;
		}

		#endregion
	}
}
