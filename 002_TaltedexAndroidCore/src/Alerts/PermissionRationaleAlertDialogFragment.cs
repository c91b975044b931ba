/*
 * Error-styled alert that passes a null title up and then replaces it with the fixed rationale
 * title once the base builder has run. The constructor turns off Cancelable, so back presses and
 * outside taps do not dismiss it.
 */
namespace Taltedex.Android.Core.Alerts
{
    class PermissionRationaleAlertDialogFragment: ErrorAlertDialogFragment
    {
        public PermissionRationaleAlertDialogFragment()
        {

        }

        internal PermissionRationaleAlertDialogFragment(string messageContent)
            : base(null, messageContent)
        {
            Cancelable = false;
        }

        protected override global::Android.App.AlertDialog.Builder OnCreateBuilder()
        {
            var builder = base.OnCreateBuilder();
            builder.SetTitle(Resource.String.PermissionRationaleTitle);

            return builder;
        }
    }
}
