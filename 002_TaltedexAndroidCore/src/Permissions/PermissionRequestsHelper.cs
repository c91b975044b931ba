/*
 * Walks through the requested permissions one at a time and shows a rationale dialog for each one
 * the host says needs it. It waits for the dialog's positive click before moving on, then makes
 * one system permission request for the whole list. The request code, the list and the current
 * position are kept in fields that OnSaveInstanceState writes to a Bundle and RestoreInstanceState
 * reads back. RestoreInstanceState also reattaches the click handler to a rationale dialog that
 * survived recreation.
 */
using Android.Content;
using Android.OS;
using Taltedex.Android.Core.Alerts;
namespace Taltedex.Android.Core.Permissions
{
    class PermissionRequestsHelper
    {
        const string PermissionsRationaleTag = "permissionsRationale";
        int requestCode;
        int permissionRationaleIndex;
        string[]? requestedPermissions;
        Context context;
        IPermissionRequestsAssistable assistable;
        internal PermissionRequestsHelper(Context context, IPermissionRequestsAssistable assistable)
        {
            this.context = context;
            this.assistable = assistable;
        }
        internal void RestoreInstanceState(Bundle bundle)
        {
            requestCode = bundle.GetInt("requestCode");
            permissionRationaleIndex = bundle.GetInt("permissionRationaleIndex");
            requestedPermissions = bundle.GetStringArray("requestedPermissions");
            var permissionsRationaleDialog = Miscellaneous.FindFragmentByTag<PermissionRationaleAlertDialogFragment>(
                assistable.FragmentManager, PermissionsRationaleTag);
            if (permissionsRationaleDialog != null)
            {
                // The recreated dialog has no handler from this helper instance, so it is attached
                // again; otherwise a positive click would not continue the chain.
                permissionsRationaleDialog.OnPositiveClick += OnPermissionsRationalePositiveClick;
            }
        }
        internal bool RequestPermissions(int requestCode, params string[] permissions)
        {
            this.requestCode = requestCode;
            requestedPermissions = permissions;
            // Starting at -1 makes the increment in RequestNextPermission land on index 0 for the
            // first permission.
            permissionRationaleIndex = -1;
            RequestNextPermission();
            return true;
        }
        void RequestNextPermission()
        {
            permissionRationaleIndex++;
            // Once past the last permission, every rationale has been shown or skipped, so the
            // whole list goes to the system in one request. For two permissions with no rationale,
            // the index goes 0, 1, 2 and the request is made at 2.
            if (permissionRationaleIndex == requestedPermissions.Length)
            {
                assistable.RequestPermissions(requestCode, requestedPermissions!);
                return;
            }
            var requestPermission = requestedPermissions![permissionRationaleIndex];
            // The chain goes on from here only through the positive-click handler; no other path
            // in this class moves the index forward.
            if (assistable.ShouldShowRequestPermissionRationale(requestPermission))
            {
                var message = assistable.GetRequestPermissionRationale(requestCode, requestPermission);
                PermissionRationaleAlertDialogFragment rationaleDialog = new(message);
                rationaleDialog.OnPositiveClick += OnPermissionsRationalePositiveClick;
                rationaleDialog.Show(assistable.FragmentManager, PermissionsRationaleTag);
            }
            else
            {
                // Recursion skips permissions that need no rationale, at most one level per
                // remaining permission.
                RequestNextPermission();
            }
        }
        void OnPermissionsRationalePositiveClick()
        {
            RequestNextPermission();
        }
        internal Bundle OnSaveInstanceState()
        {
            var bundle = new Bundle();
            bundle.PutInt("requestCode", requestCode);
            bundle.PutInt("permissionRationaleIndex", permissionRationaleIndex);
            bundle.PutStringArray("requestedPermissions", requestedPermissions);
            return bundle;
        }
    }
}
