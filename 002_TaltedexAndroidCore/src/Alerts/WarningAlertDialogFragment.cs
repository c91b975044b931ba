/*
 * One-button alert preset to the yellow warning icon; the texts, the OK default and state saving
 * all come from AlertDialogFragment.
 */
namespace Taltedex.Android.Core.Alerts
{
    class WarningAlertDialogFragment: AlertDialogFragment
    {
        public WarningAlertDialogFragment()
        {

        }

        internal WarningAlertDialogFragment(string title, string messageContent)
            : base(Resource.Drawable.WarningYellow, title, messageContent)
        {

        }

        internal WarningAlertDialogFragment(string title, string messageContent, string positiveText)
            : base(Resource.Drawable.WarningYellow, title, messageContent, positiveText)
        {
        }
    }
}
