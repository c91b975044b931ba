/*
 * Defines what a host supplies to run permission requests: a fragment manager, rationale checks
 * and text, and a call that requests permissions under a request code.
 */
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Java.Lang;

namespace Taltedex.Android.Core.Permissions
{
    internal interface IPermissionRequestsAssistable
    {
        FragmentManager FragmentManager { get; }
        bool ShouldShowRequestPermissionRationale(string permission);
        string GetRequestPermissionRationale(int requestCode, string permission);
        void RequestPermissions(int requestCode, string[] permissions);
    }
}
