using Android.Content;
using Taltedex.Android.Core.Marketing;

namespace Taltedex.Android.Independent.Marketing
{
    class IndependentMarketingHandler : MarketingHandler
    {
        internal IndependentMarketingHandler(Context context) : base(context)
        {
            // Set in the constructor so the marketing page link is available once construction
            // returns.
            AppWebUri = "https://www.app-site.example/message-forwarder";
        }
    }
}
