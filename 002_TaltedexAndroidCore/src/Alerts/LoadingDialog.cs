/*
 * Dialog fragment whose only content is the inflated loading layout, with no title or buttons. It
 * keeps no state of its own, so recreation through the parameterless constructor needs no bundle
 * handling.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;

namespace Taltedex.Android.Core.Alerts
{
    class LoadingDialog: AppCompatDialogFragment
    {
        public LoadingDialog()
        {
            
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new global::Android.App.AlertDialog.Builder(Activity);
            var inflater = Activity.LayoutInflater;
            var view = inflater.Inflate(Resource.Layout.LoadingDialog, null);
            builder.SetView(view);

            return builder.Create();
        }
    }
}
