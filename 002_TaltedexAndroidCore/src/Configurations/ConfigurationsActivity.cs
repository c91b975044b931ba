/*
 * Main screen for the list of forwarding configurations. It fills a ConfigurationsFragment from
 * the repository, shows a forwarding quota counter and an optional announcement banner, and
 * handles menu items and incoming intent actions. On a fresh start it walks a checklist of four
 * checks in order: permissions, proxy email account, forwarding quota and battery optimizations.
 * Each check either returns false so the walk moves straight on, or opens a dialog, permission
 * request or activity whose result callback resumes the walk. The checklist position is a nullable
 * index saved across recreation, and dialogs found again by tag get their handlers reattached.
 * Rewarded video ads raise the quota through the repository, whose quota-change event updates the
 * counter view.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Graphics.Drawable;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using Google.Android.Material.AppBar;
using Taltedex.Android.Core.ActionMode;
using Taltedex.Android.Core.Ads;
using Taltedex.Android.Core.Alerts;
using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Groups;
using Taltedex.Android.Core.ImportExport;
using Taltedex.Android.Core.Messages;
using Taltedex.Android.Core.Permissions;
using Taltedex.Android.Core.Preferences;
using Taltedex.Android.Core.Quotas;
using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taltedex.Android.Core.Configurations
{
	/// <summary>
	/// SingleTop launch mode delivers a repeat launch through OnNewIntent while this activity is on
	/// top, instead of creating a new instance. That is why the action constants below are handled
	/// both on creation and in OnNewIntent.
	/// </summary>
	[Activity(Label = "@string/ConfigurationsActivityLabel", LaunchMode = LaunchMode.SingleTop)]
	internal class ConfigurationsActivity : RewardedVideoAdActivity, IPermissionRequestsAssistable
	{
		/// <summary>
		/// Intent actions recognized by OnIntent. On first creation, an intent carrying any other
		/// action falls through to the checklist.
		/// </summary>
		internal const string CreateConfigurationAction = "net.ixledex.taltedex.AddConfiguration";
		internal const string ActivateAllConfigurationsAction = "net.ixledex.taltedex.ActivateAllConfigurations";
		internal const string DeactivateAllConfigurationsAction = "net.ixledex.taltedex.DeactivateAllConfigurations";
		internal const string ReplenishForwardingQuotaAction = "net.ixledex.taltedex.ReplenishForwardingQuota";
		/// <summary>
		/// Tags let dialogs be found again in the fragment manager after recreation. Request codes,
		/// which are all distinct (1 to 5), route OnActivityResult back to the step that launched
		/// the activity.
		/// </summary>
		private const string DisableBatteryOptmizationsTag = "disableBatteryOptimizations";
		private const int DisableBatteryOptimizationsRequestCode = 1;
		private const int PermissionsRequestCode = 2;
		private const string SelectEmailServiceProviderTag = "selectEmailProvider";
		private const int SelectEmailServiceProviderRequestCode = 3;
		private const string ForwardingQuotaDialogTag = "forwardingQuotaDialog";
		private const int QuotaDialogPremiumRequestCode = 4;
		private const string LoadingDialogTag = "rewardAdLoadingDialog";
		private const string RewardAdLoadFailedDialogTag = "noRewardedAdAvailableDialog";
		/// <summary>
		/// Target balance for the gift given when an ad cannot load. A balance below 25 is topped
		/// up to exactly 25, so a balance of 18 gets a gift of 7.
		/// </summary>
		private const int NoAvailableAdQuotaGift = 25;
		private const int ImportConfigurationsRequestCode = 5;
		private const string FeedbackRequestTag = "feedbackRequest";
		/// <summary>
		/// Threshold out of 100. ShouldRequestFeedback goes on only when Random.Next(100) returns 0
		/// to 19, about one time in five. ShouldAutoShowQuotaDialog compares the quota count
		/// against this same value.
		/// </summary>
		private const short FeedbackRequestOdds = 20;
		/// <summary>
		/// Position in the checklist array. Null means no checklist is running, which several
		/// result handlers test before resuming the walk.
		/// </summary>
		private int? functionalRequirementsChecklistItemsIndex;
		/// <summary>
		/// Each item returns true when it started something that will later call
		/// PerformNextFunctionalRequirementsChecklistItem. It returns false when nothing was
		/// needed.
		/// </summary>
		private Func<bool>[] functionalRequirementsChecklistItems;
		private PermissionRequestsHelper permissionRequestsHelper;
		private Repository repository;
		private ConfigurationsFragment configurationsFragment;
		private View announcementContainer;
		private TextView announcementMessageView;
		private ForwardingQuotaView quotaView;
		/// <summary>
		/// Explicit interface member that hands the support fragment manager to
		/// PermissionRequestsHelper, which receives this activity as its assistant.
		/// </summary>
		AndroidX.Fragment.App.FragmentManager IPermissionRequestsAssistable.FragmentManager => this.SupportFragmentManager;

		/// <summary>
		/// Only finds views and creates helpers here. Event wiring and state setup wait until
		/// OnPostCreate, once the fragment declared in the layout exists.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ConfigurationsActivity);
			// The checklist array must exist before saved state is restored or a walk begins.
			InitializeFunctionalRequirementsCheckList();
			permissionRequestsHelper = new PermissionRequestsHelper(this, this);
			repository = Repository.GetInstance();
			announcementContainer = FindViewById(Resource.Id.ConfigurationsActivityAnnouncementContainer);
			announcementMessageView = FindViewById<TextView>(Resource.Id.ConfigurationsActivityAnnouncementMessage);
			quotaView = FindViewById<ForwardingQuotaView>(Resource.Id.ConfigurationsActivityForwardingQuotaView);
			configurationsFragment = this.SupportFragmentManager.FindFragmentById<ConfigurationsFragment>(Resource.Id.ConfigurationsActivityConfigurationsFragment);
			// The repository comes from GetInstance and is shared beyond this activity, so this
			// subscription is removed again in OnDestroy.
			repository.OnForwardingQuotaChange += OnForwardingQuotaChange;
		}

		private void InitializeFunctionalRequirementsCheckList()
		{
			functionalRequirementsChecklistItems = new Func<bool>[]
			{
				CheckPermissions,
				CheckProxyEmailAccount,
				CheckForwardingQuota,
				CheckBatteryOptimizations
			};
		}

		protected override void OnPostCreate(Bundle savedInstanceState)
		{
			base.OnPostCreate(savedInstanceState);
			announcementContainer.Click += OnAnnouncementClick;
			quotaView.Click += OnQuotaViewClick;
			configurationsFragment.OnItemCountChange += OnConfigurationsCountChange;
			configurationsFragment.OnActionModeActiveChange += OnActionModeActiveChange;
			configurationsFragment.OnConfigurationEdited += OnConfigurationEdited;

			// A null bundle marks a first creation: the fragment is filled and an intent action or
			// the checklist starts. Otherwise the saved index and dialog handlers are restored,
			// and the fragment is not filled again here.
			if (savedInstanceState == null)
			{
				InitializeInstanceState();
			}
			else
			{
				RestoreInstanceState(savedInstanceState);
			}
			// Read again after both branches so the counter matches the repository after
			// recreation too.
			quotaView.QuotaCount = repository.GetForwardingQuota();
			RefreshAnnouncementViews();
			RefreshQuotaViewVisibility();
			// After recreation, an action mode the fragment still reports as active must be
			// started again on this activity.
			if (configurationsFragment.IsActionModeActive)
			{
				configurationsFragment.StartActivityActionMode();
			}
		}

		private void InitializeInstanceState()
		{
			//Populate the configurations fragment.
			var configurations = repository.GetConfigurations();
			// Copies only Id, Name and IsActive into fresh list items. Id.Value throws if a stored
			// configuration has no id.
			var length = configurations.Length;
			var list = new Configuration[length];
			for (int i = 0; i < length; i++)
			{
				var configuration = configurations[i];
				var id = configuration.Id.Value;
				var item = new Configuration
				{
					Id = id,
					Name = configuration.Name,
					IsActive = configuration.IsActive
				};
				list[i] = item;
			}
			configurationsFragment.AddRange(list);
			quotaView.QuotaCount = repository.GetForwardingQuota();
			// A recognized action on the launching intent takes priority. The checklist starts
			// only when there is no intent or its action is not one of the four handled ones.
			if (!(Intent != null && OnIntent(Intent)))
			{
				PerformNextFunctionalRequirementsChecklistItem();
			}
		}

		/// <summary>
		/// Returns true when the action matched one of the four constants and was handled, and
		/// false otherwise.
		/// </summary>
		private bool OnIntent(Intent intent)
		{
			var action = intent.Action;
			if (action == ReplenishForwardingQuotaAction)
			{
				// Any quota dialog already showing under the tag is dismissed first, so only one
				// stays open.
				DismissForwardingQuotaDialog();
				ShowForwardingQuotaDialog();
			}
			else if (action == CreateConfigurationAction)
			{
				OnAddConfiguration();
			}
			else if (action == ActivateAllConfigurationsAction)
			{
				OnActivateAllConfigurationsAction();
			}
			else if (action == DeactivateAllConfigurationsAction)
			{
				OnDeactivateAllConfigurationsAction();
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The return value is ignored here. An unknown action simply does nothing, and the
		/// checklist is not started from this path.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			if (intent != null)
			{
				OnIntent(intent);
			}
			base.OnNewIntent(intent);
		}

		/// <summary>
		/// The first three codes resume the checklist whatever the result, so backing out of the
		/// settings screen still advances it. The import code is acted on only when the result is
		/// Ok.
		/// </summary>
		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if (requestCode == DisableBatteryOptimizationsRequestCode)
			{
				OnDisableBatteryOptimizationsResult();
			}
			else if (requestCode == SelectEmailServiceProviderRequestCode)
			{
				OnSelectEmailServiceProviderActivityResult();
			}
			else if (requestCode == QuotaDialogPremiumRequestCode)
			{
				OnQuotaDialogPremiumActivityResult();
			}
			if (requestCode == ImportConfigurationsRequestCode && resultCode == Result.Ok)
			{
				OnImportConfigurationsActivityResult(data);
			}
		}

		/// <summary>
		/// Imports the picked document through ConfigurationsFileProvider and shows a toast for the
		/// outcome. Only on success does it go on to the checklist. On a failure it shows the error
		/// and stops.
		/// </summary>
		private void OnImportConfigurationsActivityResult(Intent data)
		{
			var provider = new ConfigurationsFileProvider(this);
			try
			{
				provider.Import(data.Data);
				Toast.MakeText(this, Resource.String.ImportConfigurationsSuccess, ToastLength.Long).Show();
			}
			catch (IncompatibleVersionException)
			{
				// A version mismatch gets its own message. Every other exception is reported as an
				// invalid file.
				Toast.MakeText(this, Resource.String.ImportConfigurationsFutureVersionError, ToastLength.Long).Show();
				return;
			}
			catch
			{
				Toast.MakeText(this, Resource.String.ImportConfigurationsFileInvalid, ToastLength.Long).Show();
				return;
			}
			// With no checklist running, this starts a fresh walk from index 0, so the imported
			// configurations get their permissions, email account and battery checks.
			PerformNextFunctionalRequirementsChecklistItem();
		}

		private void OnDisableBatteryOptimizationsResult()
		{
			PerformNextFunctionalRequirementsChecklistItem();
		}

		private void OnSelectEmailServiceProviderActivityResult()
		{
			PerformNextFunctionalRequirementsChecklistItem();
		}

		/// <summary>
		/// Ignored when no checklist is running, because the premium option can also be reached
		/// from a quota dialog the user opened by tapping the counter.
		/// </summary>
		private void OnQuotaDialogPremiumActivityResult()
		{
			//Only perform the next prerun check if there is currently an active prerun checklist.
			if (functionalRequirementsChecklistItemsIndex.HasValue)
			{
				PerformNextFunctionalRequirementsChecklistItem();
			}
		}

		/// <summary>
		/// Moves the index forward (null becomes 0) and runs items until one returns true or the
		/// end is reached. For example: the index starts null, permissions return false and the
		/// index moves to 1. The email check then shows a dialog and returns true, so the walk
		/// pauses at 1. That dialog's activity result later moves it to 2.
		/// </summary>
		private void PerformNextFunctionalRequirementsChecklistItem()
		{
			//Advance the iterator.
			if (!functionalRequirementsChecklistItemsIndex.HasValue)
			{
				functionalRequirementsChecklistItemsIndex = 0;
			}
			else
			{
				functionalRequirementsChecklistItemsIndex = functionalRequirementsChecklistItemsIndex + 1;
			}
			//If there are no more prerun checks, consider prerun done.
			if (functionalRequirementsChecklistItemsIndex == functionalRequirementsChecklistItems.Length)
			{
				functionalRequirementsChecklistItemsIndex = null;
				return;
			}
			//Attempt to perform the next prerun check. If nothing needs to be done for it,
			//continue with the next prerun check.
			if (!functionalRequirementsChecklistItems[functionalRequirementsChecklistItemsIndex.Value]())
			{
				PerformNextFunctionalRequirementsChecklistItem();
			}
		}

		/// <summary>
		/// Activates and saves only the stored configurations that were inactive, counting them for
		/// the plural toast. A count of zero still shows a toast. The fragment's list items are not
		/// changed here.
		/// </summary>
		private void OnActivateAllConfigurationsAction()
		{
			var count = 0;
			foreach (var configuration in repository.GetConfigurations())
			{
				if (!configuration.IsActive)
				{
					configuration.IsActive = true;
					repository.SaveConfiguration(configuration);
					count += 1;
				}
			}
			// The count is passed twice: once to pick the plural form and once as the format
			// argument.
			var message = Resources.GetQuantityString(Resource.Plurals.ToggleToActiveMessageFormat, count, count);
			Toast.MakeText(this, message, ToastLength.Long).Show();
		}

		private void OnDeactivateAllConfigurationsAction()
		{
			var count = 0;
			foreach (var configuration in repository.GetConfigurations())
			{
				if (configuration.IsActive)
				{
					configuration.IsActive = false;
					repository.SaveConfiguration(configuration);
					count += 1;
				}
			}
			var message = Resources.GetQuantityString(Resource.Plurals.ToggleFromActiveMessageFormat, count, count);
			Toast.MakeText(this, message, ToastLength.Long).Show();
		}

		/// <summary>
		/// Returns true only when at least one permission is missing and the helper reports it
		/// started a request. The answer comes back through OnRequestPermissionsResult. With no
		/// configurations, only the notifications permission can still be listed.
		/// </summary>
		private bool CheckPermissions()
		{
			var configurations = repository.GetConfigurations();
			var permissions = GetNeededPermissions(configurations);
			return permissions.Length > 0 && permissionRequestsHelper.RequestPermissions(PermissionsRequestCode, permissions);
		}

		/// <summary>
		/// Builds the permission array in a fixed order. Each helper first checks whether its
		/// permission is already granted, so only missing ones are listed.
		/// </summary>
		private string[] GetNeededPermissions(Storage.Configuration[] configurations)
		{
			var builder = new List<string>();
			if (IsReceiveSmsPermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.ReceiveSms);
			}
			if (IsReceiveMmsPermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.ReceiveMms);
            }
			if (IsSendSmsPermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.SendSms);
            }
			if (IsReadPhoneStatePermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.ReadPhoneState);
			}
			if (IsReadCallLogPermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.ReadCallLog);
			}
			if (IsReadContactsPermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.ReadContacts);
            }
			if (IsReadSmsPermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.ReadSms);
            }
            if (IsPostNotificationsPermissionNeeded(configurations))
			{
				builder.Add(Manifest.Permission.PostNotifications);
			}
			return builder.ToArray();
		}

		/// <summary>
		/// True when the permission is not granted and any configuration's Targets includes the Sms
		/// flag.
		/// </summary>
		private bool IsReceiveSmsPermissionNeeded(Storage.Configuration[] configurations)
		{
			if(AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReceiveSms) != Permission.Granted)
			{
				foreach (var configuration in configurations)
				{
					if (configuration.Targets.HasFlag(Storage.Configuration.Target.Sms))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool IsReceiveMmsPermissionNeeded(Storage.Configuration[] configurations)
		{
			if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReceiveMms) != Permission.Granted)
			{
				foreach (var configuration in configurations)
				{
					if (configuration.Targets.HasFlag(Storage.Configuration.Target.Mms))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A configuration needs SendSms when it bounces to the sender, or when its direct or group
		/// contacts include a resource that is not an email address. Groups are looked up only when
		/// the direct contacts have not already decided it.
		/// </summary>
		private bool IsSendSmsPermissionNeeded(Storage.Configuration[] configurations)
		{
			if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.SendSms) != Permission.Granted)
			{
				foreach (var configuration in configurations)
				{
					//Configurations that reply to the sender or have phone numbers
					if (configuration.BounceToSender || configuration.ToContacts.Any(c => !c.Resource.IsEmail()))
					{
						return true;
					}
					//Configurations with groups with phone numbers
					var groups = Storage.Miscellaneous.GetGroups(repository, configuration.ToGroupIds);
					foreach (var group in groups)
					{
						if (group.Contacts.Any(c => !c.Resource.IsEmail()))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private bool IsReadPhoneStatePermissionNeeded(Storage.Configuration[] configurations)
		{
			if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadPhoneState) != Permission.Granted)
			{
				foreach (var configuration in configurations)
				{
					if (configuration.Targets.HasFlag(Storage.Configuration.Target.Calls))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Call targets need the call log when the reply goes back to the caller, or when the
		/// caller's name or phone number is appended to the forwarded message.
		/// </summary>
		private bool IsReadCallLogPermissionNeeded(Storage.Configuration[] configurations)
		{
			if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadCallLog) != Permission.Granted)
			{
				foreach (var configuration in configurations)
				{
					if (configuration.Targets.HasFlag(Storage.Configuration.Target.Calls) && configuration.BounceToSender)
					{
						return true;
					}
					if (configuration.Targets.HasFlag(Storage.Configuration.Target.Calls)
						&& (configuration.SenderInfoToAppend.HasFlag(Storage.Configuration.SenderInfoAppend.Name) || configuration.SenderInfoToAppend.HasFlag(Storage.Configuration.SenderInfoAppend.Phone)))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool IsReadContactsPermissionNeeded(Storage.Configuration[] configurations)
		{
			// Needed as soon as any configuration exists, whatever its settings.
			return configurations.Length > 0 && AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadContacts) != Permission.Granted;
		}

		/// <summary>
		/// Reading stored SMS is tied to the Mms target here, the same flag that ReceiveMms checks.
		/// </summary>
		private bool IsReadSmsPermissionNeeded(Storage.Configuration[] configurations)
		{
			if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadSms) != Permission.Granted)
			{
				foreach (var configuration in configurations)
				{
					if (configuration.Targets.HasFlag(Storage.Configuration.Target.Mms))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool IsPostNotificationsPermissionNeeded(Storage.Configuration[] configurations)
		{
			//Report notifications if
			//	- Installing packages is declared
			//	- Any configuration is present.
			if (OperatingSystem.IsAndroidVersionAtLeast(33))
            {
				if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.PostNotifications) != Permission.Granted)
				{
					if (this.DeclaresPermission(Manifest.Permission.RequestInstallPackages))
					{
						return true;
					}
					if (configurations.Length > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Supplies the rationale text for each permission GetNeededPermissions can list. Any other
		/// permission throws, so adding a permission there needs a matching string here.
		/// </summary>
		public string GetRequestPermissionRationale(int requestCode, string permission)
		{
			if (permission == Manifest.Permission.ReceiveSms)
			{
				return GetString(Resource.String.ConfigurationsReceiveSmsRationale);
			}
			else if (permission == Manifest.Permission.ReceiveMms)
			{
				return GetString(Resource.String.ConfigurationsReceiveMmsRationale);
			}
			else if (permission == Manifest.Permission.SendSms)
			{
				return GetString(Resource.String.ConfigurationsSendSmsRationale);
			}
			else if (permission == Manifest.Permission.ReadPhoneState)
			{
				return GetString(Resource.String.ConfigurationsReadPhoneStateRationale);
			}
			else if (permission == Manifest.Permission.ReadCallLog)
			{
				return GetString(Resource.String.ConfigurationsReadCallLogRationale);
			}
			else if (permission == Manifest.Permission.ReadContacts)
			{
				return GetString(Resource.String.ConfigurationsReadContactsRationale);
			}
			else if (permission == Manifest.Permission.ReadSms)
			{
				return GetString(Resource.String.ConfigurationsReadSmsRationale);
			}
			else if (permission == Manifest.Permission.PostNotifications)
			{
				return GetString(Resource.String.ConfigurationsPostNotificationsRationale);
			}
			throw new InvalidOperationException("Unexpected permission rationale requested");
		}

		/// <summary>
		/// Adapts the helper's argument order (request code first) to the Activity method's order.
		/// </summary>
		public void RequestPermissions(int requestCode, string[] permissions)
		{
			RequestPermissions(permissions, requestCode);
		}

		/// <summary>
		/// Any result, granted or denied, advances the checklist.
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			PerformNextFunctionalRequirementsChecklistItem();
		}

		/// <summary>
		/// Asks only when optimizations are still on and at least one configuration exists.
		/// </summary>
		private bool CheckBatteryOptimizations()
		{
			if (this.IsBatteryOptimizationsDisabled())
			{
				return false;
			}
			if (repository.GetConfigurations().Length == 0)
            {
				return false;
            }
			ShowBatteryOptimizationsDisablingNeededDialog();
			return true;
		}

		private void ShowBatteryOptimizationsDisablingNeededDialog()
		{
			//Prompts the user for a confirmation to disable the battery optimizations.
			var title = GetString(Resource.String.BatteryOptimizationsDisabledNeededTitle);
			var message = GetString(Resource.String.BatteryOptimizationsDisabledNeededMessage);
			// Non-cancelable, so the user can leave only through the positive button. Its handler
			// opens the system screen, whose result resumes the checklist.
			var dialog = new ErrorAlertDialogFragment(title, message)
			{
				Cancelable = false,
			};
			dialog.OnPositiveClick += OnDisableBatteryOptimizationConfirmPositive;
			dialog.Show(SupportFragmentManager, DisableBatteryOptmizationsTag);
		}

		private void OnDisableBatteryOptimizationConfirmPositive()
		{
			//Navigates the user to the system dialog for disabling the battery optimizations for this app.
			var data = global::Android.Net.Uri.Parse("package:" + PackageName);
			var intent = new Intent(global::Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations, data);
			StartActivityForResult(intent, DisableBatteryOptimizationsRequestCode);
		}

		/// <summary>
		/// Asks only when no proxy email account is stored and some configuration sends to an email
		/// address, directly or through a group. The first match ends the search.
		/// </summary>
		private bool CheckProxyEmailAccount()
		{
			if (repository.GetProxyEmailAccount() == null)
			{
				//Find contacts defining an email address
				var configurations = repository.GetConfigurations();
				var emailNeeded = false;
				foreach (var configuration in configurations)
				{
					if (configuration.ToContacts.Any(c => c.Resource.IsEmail()))
					{
						emailNeeded = true;
						break;
                    }
					else
					{
						var groupIds = configuration.ToGroupIds;
						if (groupIds.Length > 0)
						{
							var groups = Storage.Miscellaneous.GetGroups(repository, groupIds);
							if (groups.Any(g => g.Contacts.Any(c => c.Resource.IsEmail())))
							{
								emailNeeded = true;
								break;
							}
						}
					}
				}
				if (emailNeeded)
				{
					ShowEmailServiceProviderNeededDialog();
					return true;
				}
			}
			return false;
		}

		private void ShowEmailServiceProviderNeededDialog()
		{
			var title = GetString(Resource.String.ConfigurationsEmailServiceProviderNeededTitle);
			var message = GetString(Resource.String.ConfigurationsEmailServiceProviderNeededMessage);
			var dialog = new ErrorAlertDialogFragment(title, message)
			{
				Cancelable = false,
			};
			dialog.OnPositiveClick += OnEmailServiceProviderNeededConfirmPositive;
			dialog.Show(SupportFragmentManager, SelectEmailServiceProviderTag);
		}

		private void OnEmailServiceProviderNeededConfirmPositive()
		{
			var intent = new Intent(this, typeof(GlobalPreferencesActivity));
			// The extra tells the preferences screen which item to act on first. The request code
			// brings control back through OnActivityResult to resume the checklist.
			intent.PutExtra("preemtiveAction", (int)GlobalPreferencesActivity.PreemtiveAction.ProxyEmailAccount);
			StartActivityForResult(intent, SelectEmailServiceProviderRequestCode);
		}

		/// <summary>
		/// The quota dialog's ad and premium paths resume the checklist once they complete.
		/// </summary>
		private bool CheckForwardingQuota()
		{
			if (!ShouldAutoShowQuotaDialog())
			{
				return false;
			}
			ShowForwardingQuotaDialog();
			return true;
		}

		/// <summary>
		/// These keys must match the ones read in RestoreInstanceState.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			var permissionRequestsHelperBundle = permissionRequestsHelper.OnSaveInstanceState();
			outState.PutBundle("permissionRequestsHelper", permissionRequestsHelperBundle);
			outState.PutNullableInt("functionalRequirementsChecklistItemsIndex", functionalRequirementsChecklistItemsIndex);
			var quotaBundle = quotaView.SaveInstanceState();
			outState.PutBundle("quotaView", quotaBundle);
		}

		/// <summary>
		/// Dialog fragments come back by tag after recreation, but their event handlers do not.
		/// Each known dialog found is therefore rewired to the same handler used when it was first
		/// shown. The loading dialog needs no rewiring, since OnRewardedVideoAdStateChange looks it
		/// up by tag.
		/// </summary>
		private void RestoreInstanceState(Bundle bundle)
		{
			var permissionRequestsHelperBundle = bundle.GetBundle("permissionRequestsHelper");
			permissionRequestsHelper.RestoreInstanceState(permissionRequestsHelperBundle);
			functionalRequirementsChecklistItemsIndex = bundle.GetNullableInt("functionalRequirementsChecklistItemsIndex");
			var batteryDialog = this.SupportFragmentManager.FindFragmentByTag<ErrorAlertDialogFragment>(DisableBatteryOptmizationsTag);
			if (batteryDialog != null)
			{
				batteryDialog.OnPositiveClick += OnDisableBatteryOptimizationConfirmPositive;
			}
			var serviceProviderDialog = this.SupportFragmentManager.FindFragmentByTag<ErrorAlertDialogFragment>(SelectEmailServiceProviderTag);
			if (serviceProviderDialog != null)
			{
				serviceProviderDialog.OnPositiveClick += OnEmailServiceProviderNeededConfirmPositive;
			}
			var quotaDialog = this.SupportFragmentManager.FindFragmentByTag<ForwardingQuotaDialog>(ForwardingQuotaDialogTag);
			if (quotaDialog != null)
			{
				quotaDialog.OnRewardVideoAdOptionSelected += OnQuotaDialogAdOptionSelected;
				quotaDialog.OnPremiumOptionSelected += OnQuotaDialogPremiumOptionSelected;
			}
			var rewardedAdFailDialog = this.SupportFragmentManager.FindFragmentByTag<ErrorAlertDialogFragment>(RewardAdLoadFailedDialogTag);
			if (rewardedAdFailDialog != null)
			{
				rewardedAdFailDialog.OnPositiveClick += OnRewardAdLoadFailedDialogPositiveClick;
			}
			var quotaBundle = bundle.GetBundle("quotaView");
			quotaView.RestoreInstanceState(quotaBundle);
			var feedbackRequestDialog = this.SupportFragmentManager.FindFragmentByTag<ConfirmAlertDialogFragment>(FeedbackRequestTag);
			if (feedbackRequestDialog != null)
            {
				feedbackRequestDialog.OnPositiveClick += OnRequestFeedbackPositive;
            }
		}

		/// <summary>
		/// After an edit, the quota dialog takes precedence. A feedback request is considered only
		/// when the quota dialog is not shown.
		/// </summary>
		private void OnConfigurationEdited(long configurationId)
		{
			if (ShouldAutoShowQuotaDialog())
			{
				ShowForwardingQuotaDialog();
			}
			else if (ShouldRequestFeedback())
			{
				RequestFeedback();
			}
		}

		/// <summary>
		/// True only for a non-premium user with at least one configuration whose quota count is
		/// below 20. For example, 19 shows the dialog and 20 does not.
		/// </summary>
		private bool ShouldAutoShowQuotaDialog()
		{
			if (IsPremiumActivated)
			{
				return false;
			}
			var quotaCount = quotaView.QuotaCount;
			if (quotaCount >= FeedbackRequestOdds)
			{
				return false;
			}
			var feedbackCount = configurationsFragment.ItemCount;
			if (feedbackCount == 0)
			{
				return false;
			}
			return true;
		}

		private bool ShouldRequestFeedback()
		{
			//Disabled if no feedback message is present.
			if (string.IsNullOrWhiteSpace(this.GetMarketingHandler()?.FeedbackRequestMessage))
			{
				return false;
			}
			//Disabled if there are no configurations to the created already.
			var feedbackCount = configurationsFragment.ItemCount;
			if (feedbackCount == 0)
			{
				return false;
			}
			//Disabled by random chance.
			var random = new Random();
			var next = random.Next(100);
			if (next >= FeedbackRequestOdds)
			{
				return false;
			}
			//Disabled when feedback has already been given.
			return !GlobalPreferencesFragment.IsFeedbackGiven(this);
		}

		/// <summary>
		/// Reads the message again from the marketing handler. It is only reached after
		/// ShouldRequestFeedback confirmed the message is not blank.
		/// </summary>
		private void RequestFeedback()
		{
			var title = GetString(Resource.String.FeedbackRequestTitle);
			var message = this.GetMarketingHandler().FeedbackRequestMessage;
			var positiveLabel = GetString(Resource.String.FeedbackRequestPositive);
			var negativeLabel = GetString(Resource.String.FeedbackRequestNegative);
			var dialog = new ConfirmAlertDialogFragment(title, message, positiveLabel, negativeLabel);
			dialog.OnPositiveClick += OnRequestFeedbackPositive;
			dialog.Show(SupportFragmentManager, FeedbackRequestTag);
		}

		/// <summary>
		/// Marks feedback as given as soon as the positive button is pressed, so
		/// ShouldRequestFeedback returns false from then on.
		/// </summary>
		private void OnRequestFeedbackPositive()
        {
			this.GetMarketingHandler().OnFeedbackRequested(this);
			GlobalPreferencesFragment.SetFeedbackGiven(this, true);
		}

		/// <summary>
		/// Only the change to active is handled here; nothing is done when action mode ends.
		/// </summary>
		private void OnActionModeActiveChange(bool oldValue, bool newValue)
		{
			if (newValue)
			{
				configurationsFragment.StartActivityActionMode();
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.ConfigurationsActivity, menu);
			return true;
		}

		/// <summary>
		/// Each recognized item returns true to consume the selection. Unknown items go to the base
		/// class.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.Add)
			{
				OnAddConfiguration();
				return true;
			}
			else if (item.ItemId == Resource.Id.Import)
			{
				OnImportConfigurations();
				return true;
			}
			else if (item.ItemId == Resource.Id.Settings)
			{
				OnSettings();
				return true;
			}
			else if (item.ItemId == Resource.Id.Messages)
			{
				OnMessages();
				return true;
			}
			else if (item.ItemId == Resource.Id.Groups)
			{
				OnGroups();
				return true;
			}
			else if (item.ItemId == Resource.Id.Troubleshoot)
			{
				OnTroubleshoot();
				return true;
			}
			else if (item.ItemId == Resource.Id.PrivacyPolicy)
			{
				OnPrivacyPolicy();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		private void OnAddConfiguration()
		{
			configurationsFragment.LaunchEditConfigurationActivity();
		}

		private void OnImportConfigurations()
		{
			// Storage access framework picker limited to openable documents with an application
			// MIME type. The result is handled under ImportConfigurationsRequestCode.
			var intent = new Intent(Intent.ActionOpenDocument);
			intent.AddCategory(Intent.CategoryOpenable);
			intent.SetType("application/*");
			StartActivityForResult(intent, ImportConfigurationsRequestCode);
		}

		private void OnSettings()
		{
			var intent = new Intent(this, typeof(GlobalPreferencesActivity));
			StartActivity(intent);
		}

		private void OnMessages()
		{
			var intent = new Intent(this, typeof(MessagesActivity));
			StartActivity(intent);
		}

		private void OnGroups()
		{
			var intent = new Intent(this, typeof(GroupsActivity));
			StartActivity(intent);
		}

		private void OnTroubleshoot()
		{
			var uri = global::Android.Net.Uri.Parse(GetString(Resource.String.TroubleshootUrl));
			var intent = new Intent(Intent.ActionView, uri);
			StartActivity(intent);
		}

		private void OnPrivacyPolicy()
		{
			GlobalPreferencesFragment.LaunchPrivacyPolicy(this);
		}

		protected override void OnPremiumActiveChange(bool isActive)
		{
			base.OnPremiumActiveChange(isActive);
			RefreshQuotaViewVisibility();
		}

		/// <summary>
		/// Hides the banner when there is no handler or the message is blank.
		/// </summary>
		private void RefreshAnnouncementViews()
		{
			var announcement = this.GetMarketingHandler()?.AnnouncementMessage;
			if (string.IsNullOrWhiteSpace(announcement))
			{
				announcementContainer.Visibility = ViewStates.Gone;
			}
			else
			{
				announcementContainer.Visibility = ViewStates.Visible;
				announcementMessageView.Text = announcement;
			}
		}

		private void OnAnnouncementClick(object sender, EventArgs e)
		{
			this.GetMarketingHandler().OnAnnouncementAction(this);
		}

		/// <summary>
		/// Visible only for non-premium users with at least one item. It is refreshed on start, on
		/// item count changes and on premium changes.
		/// </summary>
		private void RefreshQuotaViewVisibility()
		{
			quotaView.Visibility = !IsPremiumActivated && configurationsFragment.ItemCount > 0 ? ViewStates.Visible : ViewStates.Gone;
		}

		private void OnQuotaViewClick(object sender, EventArgs e)
		{
			ShowForwardingQuotaDialog();
		}

		/// <summary>
		/// The dialog receives the count currently shown. Handlers wired here must also be wired in
		/// RestoreInstanceState.
		/// </summary>
		private void ShowForwardingQuotaDialog()
		{
			var dialog = new ForwardingQuotaDialog(quotaView.QuotaCount);
			dialog.OnRewardVideoAdOptionSelected += OnQuotaDialogAdOptionSelected;
			dialog.OnPremiumOptionSelected += OnQuotaDialogPremiumOptionSelected;
			dialog.Show(SupportFragmentManager, ForwardingQuotaDialogTag);
		}

		private void DismissForwardingQuotaDialog()
		{
			(SupportFragmentManager.FindFragmentByTag(ForwardingQuotaDialogTag) as ForwardingQuotaDialog)?.Dismiss();
		}

		private void OnQuotaDialogPremiumOptionSelected()
		{
			//Launch the app settings for a preemptive action in the unlock premium item.
			var intent = new Intent(this, typeof(GlobalPreferencesActivity));
			intent.PutExtra("preemtiveAction", (int)GlobalPreferencesActivity.PreemtiveAction.PremiumUpgrade);
			StartActivityForResult(intent, QuotaDialogPremiumRequestCode);
		}

		/// <summary>
		/// Acts on the current ad state. Loading shows a waiting dialog that
		/// OnRewardedVideoAdStateChange later closes. Failed shows the same dialog and retries the
		/// load. Ready plays the ad at once. Any other state does nothing.
		/// </summary>
		private void OnQuotaDialogAdOptionSelected()
		{
			//Ad is already loading, the user needs to wait until it is loaded
			if(CurrentRewardedVideoAdState == RewardedVideoAdState.Loading)
			{
				//Show the loading dialog
				ShowLoadingDialog();
			}
			//Previous ad load failed ...
			else if(CurrentRewardedVideoAdState == RewardedVideoAdState.Failed)
			{
				//... try loading an ad again
				ShowLoadingDialog();
				LoadRewardedVideoAd();
			}
			//An ad is loaded, show it.
			else if(CurrentRewardedVideoAdState == RewardedVideoAdState.Ready)
			{
				ShowRewardedVideoAd();
			}
		}
		private void ShowLoadingDialog()
		{
			var dialog = new LoadingDialog();
			dialog.Show(SupportFragmentManager, LoadingDialogTag);
		}

		/// <summary>
		/// Raises the repository quota as a side effect, which fires OnForwardingQuotaChange and
		/// updates the counter. Returns the gift for the message, or 0 when the balance is already
		/// 25 or more.
		/// </summary>
		private int EvaluateAdLoadFailedGift()
		{
			//Determing an extra reward based on the current balance. As the quota cannot be set, increase it by the required amount.
			var gift = 0;
			var balance = quotaView.QuotaCount;
			if (balance < NoAvailableAdQuotaGift)
			{
				gift = NoAvailableAdQuotaGift - balance;
				repository.IncreaseForwardingQuota(gift);
			}
			return gift;
		}

		/// <summary>
		/// A zero gift picks a plain message. Otherwise the plural format receives the gift count
		/// twice, once for the plural form and once as the argument.
		/// </summary>
		private void ShowRewardAdLoadFailedDialog(int quotaGift)
		{
			var title = GetString(Resource.String.NoRewardedAdAvailableMessageTitle);
			string message;
			if (quotaGift == 0)
			{
				message = GetString(Resource.String.NoRewardedAdAvailableMessageContentNoGift);
			}
			else
			{
				message = Resources.GetQuantityString(Resource.Plurals.NoRewardedAdAvailableMessageContentWithGiftFormat, quotaGift, quotaGift);
			}
			var dialog = new ErrorAlertDialogFragment(title, message);
			dialog.OnPositiveClick += OnRewardAdLoadFailedDialogPositiveClick;
			dialog.Show(SupportFragmentManager, RewardAdLoadFailedDialogTag);
		}

		/// <summary>
		/// The failure dialog ends the ad path, so a running checklist continues from here, just as
		/// it does after a reward.
		/// </summary>
		private void OnRewardAdLoadFailedDialogPositiveClick()
		{
			//Complete the prerun check
			if (functionalRequirementsChecklistItemsIndex.HasValue)
			{
				PerformNextFunctionalRequirementsChecklistItem();
			}
		}

		/// <summary>
		/// Acts only while the loading dialog exists, that is, after the user asked for an ad from
		/// the quota dialog. State changes without it are ignored here.
		/// </summary>
		protected override void OnRewardedVideoAdStateChange(RewardedVideoAdState state)
		{
			base.OnRewardedVideoAdStateChange(state);
			var loadingDialog = SupportFragmentManager.FindFragmentByTag<LoadingDialog>(LoadingDialogTag);
			if (loadingDialog != null)
			{
				//An error occured when loading the reward ad.
				if(state == RewardedVideoAdState.Failed)
				{
					//Hide the loading state
					loadingDialog.Dismiss();
					//Link a quota increase to the failure
					var rewardGift = EvaluateAdLoadFailedGift();
					//Announce the failure
					ShowRewardAdLoadFailedDialog(rewardGift);
				}
				//An ad was successfully loaded
				else if (state == RewardedVideoAdState.Ready)
				{
					//Hide the loading state
					loadingDialog.Dismiss();
					//Let the user actually watch the ad this time
					ShowRewardedVideoAd();
				}
			}
		}

		/// <summary>
		/// The repository increase fires the quota-change event, which updates the counter view.
		/// </summary>
		protected override void OnRewardedVideoAdRewarded(int amount)
		{
			base.OnRewardedVideoAdRewarded(amount);
			//Increase the forwarding quota
			repository.IncreaseForwardingQuota(amount);
			//Continue the prerun checklist if active
			if (functionalRequirementsChecklistItemsIndex.HasValue)
			{
				PerformNextFunctionalRequirementsChecklistItem();
			}
		}

		/// <summary>
		/// The event may be raised off the UI thread, so the increment is applied on the UI thread.
		/// IsDestroyed is checked before and again after the hop, because the activity can be
		/// destroyed in between. For example, a change from 10 to 35 adds 25 to the view.
		/// </summary>
		private void OnForwardingQuotaChange(int previousQuota, int newQuota)
		{
			if (!IsDestroyed)
			{
				RunOnUiThread(() =>
				{
					if (!IsDestroyed)
					{
						var increment = newQuota - previousQuota;
						quotaView.IncreaseQuotaCount(increment);
					}
				});
			}
		}
		
		/// <summary>
		/// Visibility is refreshed on every count change. Cleanup runs only when the count went
		/// down.
		/// </summary>
		private void OnConfigurationsCountChange(int oldCount, int newCount)
		{
			RefreshQuotaViewVisibility();
			//When a configuration is deleted, its messages need to be deleted as well.
			if (oldCount > newCount)
			{
				// Stored configurations whose ids no longer appear among the fragment items are
				// collected for deletion. For example, stored ids 1, 2 and 3 against fragment ids
				// 1 and 3 yield 2. The flag named removed is set when the id is still listed.
				var removedIdList = new List<long>();
				var oldList = repository.GetConfigurations();
				// Holds the fragment's item count, used as the loop bound.
				var newList = configurationsFragment.ItemCount;
				foreach (var configuration in oldList)
				{
					var removed = false;
					var oldId = configuration.Id.Value;
					for (var i = 0; i < newList; i++)
					{
						if (configurationsFragment[i].Id == oldId)
						{
							removed = true;
							break;
						}
					}
					if (!removed)
					{
						removedIdList.Add(oldId);
					}
				}
				var removedIds = removedIdList.ToArray();
				//Collect the attachments that need to be deleted
				var removedMessages = new List<Storage.Message>();
				foreach (var id in removedIds)
				{
					var removedConfigMessages = repository.GetMessages(id);
					removedMessages.AddRange(removedConfigMessages);
				}

				//Delete the records
				repository.DeleteConfigurations(removedIds);

				//Delete the attachments
				foreach (var removedMessage in removedMessages)
				{
					// Attachment files are removed only after the records are gone.
					removedMessage.DeleteAttachmentFiles(this);
				}
			}
		}

		/// <summary>
		/// Unsubscribes before base.OnDestroy so the repository no longer calls into this activity.
		/// </summary>
		protected override void OnDestroy()
		{
			repository.OnForwardingQuotaChange -= OnForwardingQuotaChange;
			base.OnDestroy();
		}
	}
}
