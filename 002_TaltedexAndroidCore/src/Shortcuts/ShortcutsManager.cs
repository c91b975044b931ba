/*
 * Publishes and removes three launcher shortcuts through the system ShortcutManager. Each opens
 * StartActivity with its own action string in a new, cleared task. The Show methods build a
 * shortcut with a fixed ID, a label read from resources at call time and an icon, and add it as
 * dynamic. The Dismiss methods remove a shortcut by that ID. RefreshShortcutsLocale rebuilds
 * whichever of these shortcuts are currently published, which reloads their labels in the current
 * locale.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using System.Linq;

namespace Taltedex.Android.Core.Shortcuts
{
    internal class ShortcutsManager
    {
        /// <summary>
        /// These IDs tie the Show, Dismiss and refresh paths together. Changing one changes which
        /// published shortcut each path refers to.
        /// </summary>
        private const string AddConfigurationShortcutId = "add_configuration";
        private const string ActivateAllConfigurationsShortcutId = "activate_all_configurations";
        private const string DeactivateAllConfigurationsShortcutId = "deactivate_all_configurations";

        private Context context;
        private ShortcutManager shortcutManager;

        internal ShortcutsManager(Context context)
        {
            this.context = context;
            // ShortcutManager is a system service available from API level 25.
            shortcutManager = (ShortcutManager)this.context.GetSystemService(Context.ShortcutService);
        }

        internal void ShowAddConfigurationShortcut()
        {
            // The label is resolved now and stored in the shortcut, which is why a locale change
            // requires rebuilding it.
            string shortcutLabel = context.GetString(Resource.String.AddConfigurationShortcutLabel);
            Icon shortcutIcon = Icon.CreateWithResource(context, Resource.Drawable.ShortcutConfigurationAdd);

            Intent addConfigurationIntent = new(context, typeof(StartActivity));
            addConfigurationIntent.SetAction("net.ixledex.taltedex.AddConfiguration");
            // NewTask with ClearTask starts the activity in a fresh task, with earlier activities
            // in that task cleared.
            addConfigurationIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

            // Reusing a fixed ID means adding the shortcut again updates the existing one instead
            // of creating a duplicate.
            ShortcutInfo.Builder builder = new(context, AddConfigurationShortcutId);
            builder.SetShortLabel(shortcutLabel);
            builder.SetIcon(shortcutIcon);
            builder.SetIntent(addConfigurationIntent);

            ShortcutInfo shortcut = builder.Build();
            _ = shortcutManager.AddDynamicShortcuts(new[] { shortcut });
        }    

        internal void ShowActivateAllConfigurationsShortcut()
        {
            string shortcutLabel = context.GetString(Resource.String.ActivateAllConfigurationsShortcutLabel);
            Icon shortcutIcon = Icon.CreateWithResource(context, Resource.Drawable.ConfigurationActive);

            Intent activateAllConfigurationsIntent = new(context, typeof(StartActivity));
            activateAllConfigurationsIntent.SetAction("net.ixledex.taltedex.ActivateAllConfigurations");
            activateAllConfigurationsIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

            ShortcutInfo.Builder builder = new(context, ActivateAllConfigurationsShortcutId);
            builder.SetShortLabel(shortcutLabel);
            builder.SetIcon(shortcutIcon);
            builder.SetIntent(activateAllConfigurationsIntent);

            ShortcutInfo shortcut = builder.Build();
            _ = shortcutManager.AddDynamicShortcuts(new[] { shortcut });
        }

        internal void DismissActivateAllConfigurationsShortcut()
        {
            // Only this ID is removed, so the other shortcuts stay published.
            shortcutManager.RemoveDynamicShortcuts(new[] { ActivateAllConfigurationsShortcutId });
        }

        internal void ShowDeactivateAllConfigurationsShortcut()
        {
            string shortcutLabel = context.GetString(Resource.String.DeactivateAllConfigurationsShortcutLabel);
            Icon shortcutIcon = Icon.CreateWithResource(context, Resource.Drawable.ConfigurationInactive);

            Intent deactivateAllConfigurationsIntent = new(context, typeof(StartActivity));
            deactivateAllConfigurationsIntent.SetAction("net.ixledex.taltedex.DeactivateAllConfigurations");
            deactivateAllConfigurationsIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

            ShortcutInfo.Builder builder = new(context, DeactivateAllConfigurationsShortcutId);
            builder.SetShortLabel(shortcutLabel);
            builder.SetIcon(shortcutIcon);
            builder.SetIntent(deactivateAllConfigurationsIntent);

            ShortcutInfo shortcut = builder.Build();
            _ = shortcutManager.AddDynamicShortcuts(new[] { shortcut });
        }

        internal void DismissDeactivateAllConfigurationsShortcut()
        {
            shortcutManager.RemoveDynamicShortcuts(new[] { DeactivateAllConfigurationsShortcutId });
        }

        internal void RefreshShortcutsLocale()
        {
            // The IDs are copied to an array first, so the loop works on a fixed snapshot while
            // the Show calls republish shortcuts.
            string[] shortcutIds = shortcutManager.DynamicShortcuts.Select(s => s.Id).ToArray();
            foreach (string shortcutId in shortcutIds)
            {
                if (shortcutId == AddConfigurationShortcutId) ShowAddConfigurationShortcut();
                else if (shortcutId == ActivateAllConfigurationsShortcutId) ShowActivateAllConfigurationsShortcut();
                else if (shortcutId == DeactivateAllConfigurationsShortcutId) ShowDeactivateAllConfigurationsShortcut();
                else throw new System.InvalidOperationException("Unexpected shortcut ID");
            }
        }
    }
}
