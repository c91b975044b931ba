using Android.App;
using Android.Content;
using Com.Google.Mms.Pdu;
using System;
using System.Threading;
using static Taltedex.Android.Core.Support.LogsContentProvider;

namespace Taltedex.Android.Core.Messaging;

/// <summary>
/// Downloads the MMS a notification announced into MmsDownloadContentProvider's file, waits for
/// MmsDownloadStatusBroadcastReceiver to report the result, then parses the file.
/// </summary>
internal class DownloadMmsProcessor : Processor, IDisposable
{
    private readonly int? incomingSubscriptionId;
    private readonly string sender;
    private readonly string contentLocation;
    private readonly string filePath;
    private readonly long receivedAt;

    /// <summary>
    /// Counted to zero when the result of the download is known; guarded by locking on itself
    /// together with downloadStatusResult.
    /// </summary>
    private readonly CountdownEvent downloadStatusSignal;
    private Result downloadStatusResult;
    private int downloadHttpStatusCode;

    internal DownloadMmsProcessor(Context context, int? incomingSubscriptionId, string sender, string contentLocation, string filePath, long receivedAt)
        : base(context)
    {
        this.incomingSubscriptionId = incomingSubscriptionId;
        this.sender = sender;
        this.contentLocation = contentLocation;
        this.filePath = filePath;
        this.receivedAt = receivedAt;
        downloadStatusSignal = new CountdownEvent(0);
        MmsDownloadStatusBroadcastReceiver.OnDownloadStatusReceived += OnDownloadStatusReceived;
    }

    internal RetrieveConf Process()
    {
        InsertLog(Context, LogType.Information, $"Downloading MMS from \"{sender}\" received at {receivedAt}.", LogsFileName);

        global::Android.Telephony.SmsManager? smsManager = Miscellaneous.GetSmsManagerForSubscriptionId(Context, incomingSubscriptionId);
        if (smsManager == null)
        {
            ShowInactiveSubscriptionNotification();
            throw new PermanentFailException($"Subscription ID \"{incomingSubscriptionId}\" is inactive");
        }

        global::Android.Net.Uri fileUri = global::Android.Net.Uri.Parse($"content://{MmsDownloadContentProvider.Authority}/{filePath}")!;
        // As in SendMmsProcessor, the lock keeps a fast status broadcast from signalling before the
        // count is set.
        lock (downloadStatusSignal)
        {
            downloadStatusSignal.Reset(1);
            smsManager.DownloadMultimediaMessage(Context, contentLocation, fileUri, null, CreateDownloadStatusPendingIntent());
            downloadStatusSignal.AddCount();
            downloadStatusSignal.Signal();
        }
        downloadStatusSignal.Wait();

        if (downloadStatusResult != Result.Ok)
        {
            throw new RetriableFailException($"Download MMS failed with HTTP status {downloadHttpStatusCode}");
        }
        byte[]? data = MmsDownloadContentProvider.ReadMmsDownloadFile(Context, filePath);
        if (data == null)
        {
            throw new RetriableFailException("Downloaded MMS file is missing");
        }
        return new PduParser(data).Parse() as RetrieveConf ?? throw new PermanentFailException("Downloaded PDU is not a retrieve confirmation");
    }

    private PendingIntent? CreateDownloadStatusPendingIntent()
    {
        var downloadStatusIntent = new Intent(Context, typeof(MmsDownloadStatusBroadcastReceiver));
        var uriBuilder = new global::Android.Net.Uri.Builder();
        uriBuilder.AppendQueryParameter(MmsDownloadStatusBroadcastReceiver.PduRemoteLocationData, contentLocation);
        downloadStatusIntent.SetData(uriBuilder.Build());
        // Mutable, so the platform can add the HTTP status extra the receiver reads.
        return PendingIntent.GetBroadcast(Context, 0, downloadStatusIntent, PendingIntentFlags.Mutable);
    }

    private void OnDownloadStatusReceived(Result result, int httpStatusCode, string? pduRemoteLocation)
    {
        // The static event fires for every processor, so only the status of this download is taken.
        if (pduRemoteLocation == contentLocation)
        {
            lock (downloadStatusSignal)
            {
                downloadStatusResult = result;
                downloadHttpStatusCode = httpStatusCode;
                downloadStatusSignal.Signal();
            }
        }
    }

    public void Dispose()
    {
        MmsDownloadStatusBroadcastReceiver.OnDownloadStatusReceived -= OnDownloadStatusReceived;
        downloadStatusSignal.Dispose();
        MmsDownloadContentProvider.DeleteMmsDownloadFile(Context, filePath);
    }
}
