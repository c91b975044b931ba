/*
 * Base WorkManager worker that runs a subclass's Process step for an incoming broadcast and hands
 * the resulting messages to per-recipient send workers. DoWork logs a RetriableFailException and
 * asks for a retry, or logs a PermanentFailException and reports failure. Otherwise it enqueues
 * one SMS, MMS or email send job per recipient and then reports success. ForegroundInfoAsync
 * supplies a background-processing notification so the work can run in the foreground.
 * ToDataBuilder and FromData write and read the subscription id and receive time under the same
 * keys.
 */
using Android.App;
using Android.Content;
using AndroidX.Concurrent.Futures;
using AndroidX.Work;
using Google.Common.Util.Concurrent;
using Taltedex.Android.Core.Background;
using Taltedex.Android.Core.Notifications;
using Taltedex.Android.Core.Storage;
using Taltedex.Android.Core.Support;
using System;


namespace Taltedex.Android.Core.Messaging
{
    public abstract class IncomingBroadcastWorker : Worker
    {
        private class Resolver : Java.Lang.Object, CallbackToFutureAdapter.IResolver
        {
            private IncomingBroadcastWorker worker;

            internal Resolver(IncomingBroadcastWorker worker)
            {
                this.worker = worker;
            }

            /// <summary>
            /// Resolves the future at once by setting the completer with a ForegroundInfo built
            /// from the notification id and notification; the same object is returned.
            /// </summary>
            public Java.Lang.Object AttachCompleter(CallbackToFutureAdapter.Completer completer)
            {
                var notificationsManager = new NotificationsManager(worker.ApplicationContext);
                var (id, notification) = notificationsManager.CreateBackgroundProcessingNotification();
                var foregroundInfo = new ForegroundInfo(id, notification);
                completer.Set(foregroundInfo);
                return foregroundInfo;
            }
        }

        public override IListenableFuture ForegroundInfoAsync => GetForegroundInfoAsync();

        internal abstract Message[] Process();

        protected IncomingBroadcastWorker(Context context, WorkerParameters workerParams) : base(context, workerParams)
        {
        }

        private IListenableFuture GetForegroundInfoAsync()
        {
            return CallbackToFutureAdapter.GetFuture(new Resolver(this));
        }

        public override ListenableWorker.Result DoWork()
        {
            Message[] messages;
            try
            {
                // Exceptions of any other type are not caught here.
                messages = Process();
            }
            catch (RetriableFailException efe)
            {
                LogsContentProvider.InsertLog(ApplicationContext, LogsContentProvider.LogType.Warning, $"Retriable error processing incoming broadcast: {efe.Message}", "Logs.txt");
                return ListenableWorker.Result.InvokeRetry();
            }
            catch (PermanentFailException efe)
            {
                LogsContentProvider.InsertLog(ApplicationContext, LogsContentProvider.LogType.Warning, $"Permanent error processing incoming broadcast: {efe.Message}", "Logs.txt");
                return ListenableWorker.Result.InvokeFailure();
            }
            // Jobs are enqueued only after Process returns: one per recipient, SMS first, then
            // MMS, then email, for each message in turn.
            foreach (var message in messages)
            {
                foreach (var recipient in message.SmsRecipients)
                {
                    SendSmsWorker.Enqueue(ApplicationContext, message, recipient);
                }
                foreach (var recipient in message.MmsRecipients)
                {
                    SendMmsWorker.Enqueue(ApplicationContext, message, recipient);
                }
                foreach (var recipient in message.EmailRecipients)
                {
                    SendEmailWorker.Enqueue(ApplicationContext, message, recipient);
                }
            }
            return ListenableWorker.Result.InvokeSuccess();
        }

        protected static Data.Builder ToDataBuilder(int? incomingSubscriptionId, long receivedAt)
        {
            var dataBuilder = new Data.Builder();
            dataBuilder.PutNullableInt("IncomingSubscriptionId", incomingSubscriptionId);
            dataBuilder.PutLong("ReceivedAt", receivedAt);
            return dataBuilder;
        }

        protected (int? IncomingSubscriptionId, long ReceivedAt) FromData(Data data)
        {
            var incomingSubscriptionId = data.GetNullableInt("IncomingSubscriptionId");
            // A missing ReceivedAt reads as 0. These keys must match the ones ToDataBuilder
            // writes.
            var receivedAt = data.GetLong("ReceivedAt", 0);
            return (incomingSubscriptionId, receivedAt);
        }
    }
}
