/*
 * Base WorkManager worker for sending a message to one recipient. ToData and FromData store and
 * read the message ID, contact ID and resource under fixed keys. ForegroundInfoAsync supplies a
 * background-processing notification through a future that is completed at once.
 */
using Android.Content;
using AndroidX.Concurrent.Futures;
using AndroidX.Work;
using Google.Common.Util.Concurrent;
using Taltedex.Android.Core.Background;
using System;

namespace Taltedex.Android.Core.Messaging
{
    public abstract class SendMessageWorker : Worker
    {
        private const string MessageIdKey = "MessageId";
        private const string ContactIdKey = "ContactId";
        private const string ContactResourceKey = "ContactResource";

        /// <summary>
        /// WorkManager requests this when it has to run the work as a foreground service.
        /// </summary>
        public override IListenableFuture ForegroundInfoAsync => GetForegroundInfoAsync();

        protected SendMessageWorker(Context context, WorkerParameters workerParams)
            : base(context, workerParams)
        {
        }

        private IListenableFuture GetForegroundInfoAsync()
        {
            return CallbackToFutureAdapter.GetFuture(new Resolver(this));
        }

        protected static Data ToData(long messageId, long? contactId, string? contactResource)
        {
            var dataBuilder = new Data.Builder();
            dataBuilder.PutLong(MessageIdKey, messageId);
            // Stored through a helper because Data holds only primitive longs; GetNullableLong in
            // FromData reads the value back.
            Background.Miscellaneous.PutNullableLong(dataBuilder, ContactIdKey, contactId);
            dataBuilder.PutString(ContactResourceKey, contactResource);
            return dataBuilder.Build()!;
        }

        protected static ValueTuple<long, long?, string?> FromData(Data data)
        {
            // A missing key reads as 0, so work without input data looks like message 0.
            long messageId = data.GetLong(MessageIdKey, 0L);
            long? contactId = Background.Miscellaneous.GetNullableLong(data, ContactIdKey);
            string? contactResource = data.GetString(ContactResourceKey);

            return (messageId, contactId, contactResource);
        }

        private class Resolver : Java.Lang.Object, CallbackToFutureAdapter.IResolver
        {
            private SendMessageWorker worker;

            internal Resolver(SendMessageWorker worker)
            {
                this.worker = worker;
            }

            /// <summary>
            /// Builds the notification and completes the future synchronously, so the future is
            /// already done when GetForegroundInfoAsync returns it.
            /// </summary>
            public Java.Lang.Object AttachCompleter(CallbackToFutureAdapter.Completer completer)
            {
                var notificationsManager = new Notifications.NotificationsManager(worker.ApplicationContext!);
                (int id, global::Android.App.Notification notification) = notificationsManager.CreateBackgroundProcessingNotification();
                var notificationInfo = new ForegroundInfo(id, notification);
                completer.Set(notificationInfo);
                return notificationInfo;
            }
        }
    }
}
