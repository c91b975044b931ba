/*
 * On the system locale-changed broadcast, asks ShortcutsManager to rebuild the published shortcuts
 * so their labels load in the new language.
 */
using Android.App;
using Android.Content;

namespace Taltedex.Android.Core.Shortcuts
{
    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new string[] { Intent.ActionLocaleChanged })]
    internal class LocaleChangeBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            ShortcutsManager shortcutsManager = new ShortcutsManager(context);
            shortcutsManager.RefreshShortcutsLocale();
        }
    }
}
