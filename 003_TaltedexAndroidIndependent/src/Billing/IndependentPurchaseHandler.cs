using Android.Content;

namespace Taltedex.Android.Independent.Billing
{
    /// <summary>
    /// Uses the shared purchase behaviour unchanged.
    /// </summary>
    class IndependentPurchaseHandler : Core.Billing.PurchaseHandler
    {
        internal IndependentPurchaseHandler(Context context) : base(context)
        { 
        }
    }
}
