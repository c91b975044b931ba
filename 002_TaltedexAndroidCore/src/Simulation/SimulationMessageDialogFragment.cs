/*
 * Shows a simulated message in an alert dialog: its content, whether it has an attachment, and a
 * list of its recipients. The message comes through the constructor when the dialog is first
 * shown. When the fragment is recreated, Android uses the parameterless constructor instead, so
 * OnSaveInstanceState stores the message in a Bundle and OnCreateDialog restores it before
 * PopulateViews fills the inflated views.
 */
global using AndroidX.Fragment.App;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.Work;

using Taltedex.Android.Core.Recycling;

using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Resource = global::_Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Simulation
{
    internal class SimulationMessageDialogFragment : AppCompatDialogFragment
    {
        TextView contentView;
        View attachmentContainer;
        RecyclerView recipientsView;

        internal SimulationMessage Message { get; private set; }

        /// <summary>
        /// Used on recreation; Message stays null until RestoreInstanceState sets it.
        /// </summary>
        public SimulationMessageDialogFragment()
        {
        }

        internal SimulationMessageDialogFragment(SimulationMessage message)
        {
            Message = message;
        }

        public override Dialog OnCreateDialog(Bundle? savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity!);
            builder.SetTitle(Resource.String.SimulatedMessageDialogTitle!);

            var view = Activity!.LayoutInflater.Inflate(Resource.Layout.SimulationMessageDialogFragment!, null)!;
            // These fields are bound from the inflated view before PopulateViews reads them.
            contentView = view.FindViewById<TextView>(Resource.Id.SimulationMessageDialogFragmentContent!)!;
            attachmentContainer = view.FindViewById(Resource.Id.SimulationMessageDialogFragmentAttachmentContainer!)!;
            recipientsView = view.FindViewById<RecyclerView>(Resource.Id.SimulationMessageDialogFragmentRecipients!)!;

            builder.SetView(view);

            // The handler is empty, so OK only dismisses the dialog.
            builder.SetPositiveButton(Resource.String.Ok!, (sender, e) => { });

            // Restoring must come before PopulateViews, because a recreated fragment has no
            // Message until this step.
            if (savedInstanceState is not null)
                RestoreInstanceState(savedInstanceState);

            PopulateViews();

            return builder.Create();
        }

        private void RestoreInstanceState(Bundle bundle)
        {
            // Reads the same "Message" key that OnSaveInstanceState writes.
            var messageBundle = bundle.GetBundle("Message")!;
            var message = new SimulationMessage();
            message.FromBundle(messageBundle);
            Message = message;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            var messageBundle = Message.ToBundle();
            outState.PutBundle("Message", messageBundle);
        }

        private void PopulateViews()
        {
            contentView.Text = Message.Content;
            attachmentContainer.Visibility = Message.HasAttachment ? ViewStates.Visible : ViewStates.Gone;

            var recipientsAdapter = new SimulationMessageRecipientsAdapter(Activity);

            // Each recipient is wrapped in an AdapterItem and added one at a time, keeping the
            // message's order.
            foreach (var recipient in Message.Recipients)
            {
                var recipientItem = new AdapterItem<SimulationMessageRecipient>(recipient);
                recipientsAdapter.AddRange([recipientItem]);
            }

            recipientsView.SetAdapter(recipientsAdapter);
            // The list is not declared fixed-size, so its extent can follow the number of
            // recipients.
            recipientsView.HasFixedSize = false;
        }
    }
}
