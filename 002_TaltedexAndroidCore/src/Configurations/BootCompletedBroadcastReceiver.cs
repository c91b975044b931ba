using Android.App;
using Android.Content;
using System.Linq;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Shortcuts;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Configurations;

/// <summary>
/// <see cref="BroadcastReceiver"/> for responding to the system boot completion
/// </summary>
[BroadcastReceiver(Exported = true)]
[IntentFilter(new[] { Intent.ActionBootCompleted })]
class BootCompletedBroadcastReceiver : BroadcastReceiver
{
    /// <summary>
    /// Called when the system has finished booting
    /// </summary>
    /// <param name="context"><see cref="Context"/> that this was called from</param>
    /// <param name="intent"><see cref="Intent"/> that triggered this</param>
    public override void OnReceive(Context? context, Intent? intent)
    {
        ShortcutsManager shortcutsManager = new ShortcutsManager(context!);
        // The add-configuration shortcut is shown on every boot, whatever configurations are
        // stored.
        shortcutsManager.ShowAddConfigurationShortcut();

		Repository repository = Repository.GetInstance();
		Storage.Configuration[] configurations = repository.GetConfigurations();

		// Both flags can be true together, so both the activate-all and deactivate-all shortcuts
		// may be shown; with no configurations neither is shown.
		bool hasActiveConfiguration = configurations.Any(c => c.IsActive);
		bool hasInactiveConfiguration = configurations.Any(c => !c.IsActive);

		if (hasActiveConfiguration)
		{
			// The active notification is restored only when some configuration is active.
			NotificationsManager notificationManager = new NotificationsManager(context!);
			notificationManager.ShowConfigurationsActiveNotification();
			shortcutsManager.ShowDeactivateAllConfigurationsShortcut();
		}

		if (hasInactiveConfiguration)
		{
			shortcutsManager.ShowActivateAllConfigurationsShortcut();
		}
    }
}
