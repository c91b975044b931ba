/*
 * Activity that PurchaseHandler's default purchase flow starts; it only sets the premium
 * instructions layout and adds no logic of its own.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.Billing
{
    [Activity(Label = "@string/PremiumInstructionsActivityLabel")]
    class PremiumInstructionsActivity: AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PremiumInstructionsActivity);
        }
    }
}
