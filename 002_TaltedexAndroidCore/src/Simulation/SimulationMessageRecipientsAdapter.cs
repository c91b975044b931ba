/*
 * Adapter for the message dialog's recipient list. Each view holder wraps a new
 * SimulationMessageRecipientView that fills the row width, wraps its content in height and has 4
 * dp of padding on every side.
 */
using Android.App;
using Android.Content;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Simulation
{
    internal class SimulationMessageRecipientsAdapter(Activity activity) : EntityViewsAdapter<SimulationMessageRecipient>(activity)
    {
        protected override EntityViewHolder<SimulationMessageRecipient> OnCreateViewHolder(Context context)
        {
            // Built from the adapter's Activity rather than the context parameter.
            var view = new SimulationMessageRecipientView(Activity!);
            var layoutParameters = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            view.LayoutParameters = layoutParameters;

            var padding = (int)Activity!.DpToPx(4);
            view.SetPadding(padding, padding, padding, padding);

            return new EntityViewHolder<SimulationMessageRecipient>(view);
        }
    }
}
