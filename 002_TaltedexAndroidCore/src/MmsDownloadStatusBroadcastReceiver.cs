/*
 * Relays an MMS download status broadcast to in-process code. It reads the HTTP status and the PDU
 * remote location from the intent and raises the static OnDownloadStatusReceived event with the
 * broadcast's result code. With no subscriber attached, the broadcast is only logged.
 */
using Android.App;
using Android.Content;
using Android.Telephony;

using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;

namespace Taltedex.Android.Core
{
  [BroadcastReceiver]
  internal class MmsDownloadStatusBroadcastReceiver : BroadcastReceiver
  {
    internal delegate void DownloadStatusReceived(
      global::Android.App.Result result,
      int httpStatusCode,
      string? pduRemoteLocation);

    /// <summary>
    /// Query parameter read from the intent's data URI; whatever builds that URI must use the same
    /// name.
    /// </summary>
    internal const string PduRemoteLocationData = "mmsDownloadJobPduRemoteLocation";

    internal static event DownloadStatusReceived? OnDownloadStatusReceived;

    public override void OnReceive(Context? context, Intent? intent)
    {
      LogsContentProvider.InsertLog(
        context!,
        LogsContentProvider.LogType.Information,
        "Received Download MMS Status broadcast.",
        "Logs.txt");

      // An absent extra reads as 0.
      int httpStatusCode = intent!.GetIntExtra(SmsManager.ExtraMmsHttpStatus, default);

      LogsContentProvider.InsertLog(
        context!,
        LogsContentProvider.LogType.Information,
        $"Download MMS HTTP Status Code: {httpStatusCode}",
        "Logs.txt");

      string? pduRemoteLocation = intent.Data!.GetQueryParameter(PduRemoteLocationData);

      OnDownloadStatusReceived?.Invoke(
        ResultCode,
        httpStatusCode,
        pduRemoteLocation);
    }
  }
}
