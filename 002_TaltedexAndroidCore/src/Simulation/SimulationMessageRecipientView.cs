using Android.Content;
using Android.Views;
using Android.Widget;

using Taltedex.Android.Core.Contacts;
using Taltedex.Android.Core.Recycling;

using Resource = global::_Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Simulation
{
    /// <summary>
    /// Displays one recipient row. Its icon and name views are both driven by the contact name, and
    /// a text view shows the resource string. The layout is inflated once at construction, and
    /// OnEntityChanged then copies a recipient's values into the three child views.
    /// </summary>
    internal class SimulationMessageRecipientView : EntityView<SimulationMessageRecipient>
    {
        ContactIconView recipientIconView;
        ContactNameView recipientNameView;
        TextView recipientResourceView;

        internal SimulationMessageRecipientView(Context context) : base(context)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Inflates with this view as parent, so the layout's children attach here and are
            // looked up from the returned root.
            var view = ((LayoutInflater)Context!.GetSystemService("layout_inflater")!).Inflate(Resource.Layout.SimulationMessageRecipientView!, this)!;
            recipientIconView = view.FindViewById<ContactIconView>(Resource.Id.SimulationMessageRecipientViewRecipientIcon!)!;
            recipientNameView = view.FindViewById<ContactNameView>(Resource.Id.SimulationMessageRecipientViewRecipientName!)!;
            recipientResourceView = view.FindViewById<TextView>(Resource.Id.SimulationMessageRecipientViewRecipientResource!)!;
        }

        internal override void OnEntityChanged(SimulationMessageRecipient entity)
        {
            recipientIconView.ContactName = entity.ContactName;
            recipientNameView.ContactName = entity.ContactName;
            recipientResourceView.Text = entity.ContactResource;
        }
    }
}
