/*
 * Shows a one-button alert with an icon, title and message, and raises OnPositiveClick when the
 * button is pressed. The content comes in through the internal constructors. OnSaveInstanceState
 * writes it to the bundle, and OnCreate reads it back when Android recreates the fragment through
 * the public parameterless constructor. OnCreateDialog builds the dialog from OnCreateBuilder,
 * which subclasses override to add buttons or change the title after the base setup.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.Alerts
{
    class AlertDialogFragment: AppCompatDialogFragment
    {
        /// <summary>
        /// Handlers take no arguments. Subscribers are not kept in the bundle, so after recreation
        /// OnPositiveClick has none until they are attached again.
        /// </summary>
        internal delegate void PositiveClick();

        private int iconResource;
        private string title;
        private string messageContent;

        private string positiveText;

        internal event PositiveClick OnPositiveClick;

        /// <summary>
        /// Android uses this when it recreates the fragment; the fields stay empty until OnCreate
        /// restores them from the bundle.
        /// </summary>
        public AlertDialogFragment()
        {

        }

        internal AlertDialogFragment(int iconResource, string title, string messageContent)
        {
            this.iconResource = iconResource;
            this.title = title;
            this.messageContent = messageContent;
        }

        internal AlertDialogFragment(int iconResource, string title, string messageContent, string positiveText)
            : this(iconResource, title, messageContent)
        {
            this.positiveText = positiveText;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState != null)
            {
                RestoreInstanceState(savedInstanceState);
            }

            // Runs after restoring, so a saved button text is kept, and the localized OK string is
            // only the default for fresh and restored fragments alike.
            if (positiveText == null)
            {
                positiveText = GetString(Resource.String.Ok);
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return OnCreateBuilder().Create();
        }

        private void RestoreInstanceState(Bundle bundle)
        {
            iconResource = bundle.GetInt("iconResource");
            title = bundle.GetString("title");
            messageContent = bundle.GetString("messageContent");
            positiveText = bundle.GetString("positiveText");
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("iconResource", iconResource);
            outState.PutString("title", title);
            outState.PutString("messageContent", messageContent);
            outState.PutString("positiveText", positiveText);
        }

        protected virtual global::Android.App.AlertDialog.Builder OnCreateBuilder()
        {
            var builder = new global::Android.App.AlertDialog.Builder(Activity);
            builder.SetIcon(iconResource);
            builder.SetTitle(title);
            builder.SetMessage(messageContent);
            builder.SetPositiveButton(positiveText, OnPositiveButtonClick);
            return builder;
        }

        void OnPositiveButtonClick(object sender, DialogClickEventArgs args)
        {
            OnPositiveClick?.Invoke();
        }
    }
}
