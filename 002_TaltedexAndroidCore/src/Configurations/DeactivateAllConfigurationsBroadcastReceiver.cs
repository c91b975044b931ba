/*
 * When the broadcast arrives, switches off every active configuration, saves each one it changed
 * and counts them. It then shows that count in a toast using the ToggleFromActiveMessageFormat
 * plural.
 */
using Android.Content;
using Android.Widget;
using Taltedex.Android.Core.Storage;
using static _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Configurations {
    [BroadcastReceiver]
    class DeactivateAllConfigurationsBroadcastReceiver : BroadcastReceiver {
        public override void OnReceive(Context context, Intent intent) {
            int numberOfDeactivatedConfigurations = 0;
            var repository = Repository.GetInstance();
            var configurations = repository.GetConfigurations();

            foreach (var configuration in configurations) {
                // Configurations that are already inactive are neither saved nor counted, so the
                // count covers only those actually switched off.
                if (configuration.IsActive) {
                    configuration.IsActive = false;
                    repository.SaveConfiguration(configuration);
                    numberOfDeactivatedConfigurations++;
                }
            }

            // With nothing active the count is 0, which English words with the plural's "other" form.
            string message = context.Resources.GetQuantityString(Plurals.ToggleFromActiveMessageFormat, numberOfDeactivatedConfigurations,
                numberOfDeactivatedConfigurations);
            Toast.MakeText(context, message, ToastLength.Long).Show();
        }
    }
}
