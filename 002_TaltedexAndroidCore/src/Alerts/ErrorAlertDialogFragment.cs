/*
 * One-button alert preset to the red error icon; the button text defaults to OK unless one is
 * passed in.
 */
namespace Taltedex.Android.Core.Alerts
{
    class ErrorAlertDialogFragment: AlertDialogFragment
    {
        /// <summary>
        /// Used on recreation; the icon and texts then come back from the saved bundle.
        /// </summary>
        public ErrorAlertDialogFragment()
        {

        }

        internal ErrorAlertDialogFragment(string title, string messageContent)
            : base(Resource.Drawable.ErrorRed, title, messageContent)
        {
        }

        internal ErrorAlertDialogFragment(string title, string messageContent, string positiveText)
            : base(Resource.Drawable.ErrorRed, title, messageContent, positiveText)
        {
        }
    }
}
