/*
 * Extends the one-button alert with a negative button that raises OnNegativeClick. When none is
 * given, the icon defaults to Complete and the button text to the localized Cancel string.
 * OnCreate lets the base restore and default its own fields first, then does the same for the
 * negative text. OnSaveInstanceState adds that text to the base's keys, and OnCreateBuilder adds
 * the button to the builder the base returns.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Taltedex.Android.Core.Alerts
{
    class ConfirmAlertDialogFragment: AlertDialogFragment
    {
        internal delegate void NegativeClick();

        private string negativeText;

        internal event NegativeClick OnNegativeClick;

        public ConfirmAlertDialogFragment()
        {

        }

        /// <summary>
        /// Constructors without button texts leave both texts null, so OnCreate fills them with OK
        /// and Cancel.
        /// </summary>
        internal ConfirmAlertDialogFragment(string title, string messageContent)
            : this(Resource.Drawable.Complete, title, messageContent)
        {

        }

        internal ConfirmAlertDialogFragment(int iconResource, string title, string messageContent)
            : base(iconResource, title, messageContent)
        {

        }

        internal ConfirmAlertDialogFragment(string title, string messageContent, string positiveText, string negativeText)
            : this(Resource.Drawable.Complete, title, messageContent, positiveText, negativeText)
        {

        }

        internal ConfirmAlertDialogFragment(int iconResource, string title, string messageContent, string positiveText, string negativeText)
            : base(iconResource, title, messageContent, positiveText)
        {
            this.negativeText = negativeText;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState != null)
            {
                RestoreInstanceState(savedInstanceState);
            }

            if (negativeText == null)
            {
                negativeText = GetString(Resource.String.Cancel);
            }
        }

        /// <summary>
        /// Separate from the base's private method of the same name. Both run on restore, and each
        /// reads only its own keys.
        /// </summary>
        private void RestoreInstanceState(Bundle bundle)
        {
            negativeText = bundle.GetString("negativeText");
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutString("negativeText", negativeText);
        }

        protected override AlertDialog.Builder OnCreateBuilder()
        {
            var builder = base.OnCreateBuilder();
            builder.SetNegativeButton(negativeText, OnNegativeButtonClick);

            return builder;
        }

        void OnNegativeButtonClick(object sender, DialogClickEventArgs args)
        {
            OnNegativeClick?.Invoke();
        }
    }
}
