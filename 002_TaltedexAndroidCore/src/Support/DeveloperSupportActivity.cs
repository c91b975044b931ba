/*
 * Shows the developer support screen by inflating its layout; the activity has no other logic.
 */
using Android.OS;
using Android.App;
using Android.Widget;

using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.Support
{
    [Activity(Label = "@string/DeveloperSupportActivityLabel")]
    class DeveloperSupportActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.DeveloperSupportActivity);
        }
    }
}
