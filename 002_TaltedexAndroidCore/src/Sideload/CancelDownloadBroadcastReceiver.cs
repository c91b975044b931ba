/*
 * Cancels the unique sideload download work whenever this broadcast arrives, handing the received
 * context to DownloadWorker.Cancel.
 */
using System.Text.Json.Nodes;

using Android.Content;
using Android.OS;
using Android.Runtime;

using AndroidX.Concurrent.Futures;
using AndroidX.Lifecycle;
using AndroidX.Work;

using Taltedex.Android.Core.Notifications;

using Java.Lang;
using static AndroidX.Concurrent.Futures.CallbackToFutureAdapter;

namespace Taltedex.Android.Core.Sideload
{
    [BroadcastReceiver]
    internal class CancelDownloadBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context? context, Intent? intent)
        {
            // The intent is not inspected, so any delivery cancels, and the context is taken as
            // non-null.
            DownloadWorker.Cancel(context!);
        }
    }
}
