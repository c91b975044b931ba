/*
 * Base receiver that reads the message ID, contact ID and resource from the query string of the
 * broadcast's data URI and passes them, typed, to the subclass overload.
 */
using Android.App;
using Android.Content;
using System;

namespace Taltedex.Android.Core.Messaging
{
    internal abstract class SendMessageStatusBroadcastReceiver : BroadcastReceiver
    {
        internal const string MessageIdData = "messageId";
        internal const string ContactIdData = "contactId";
        internal const string ContactResourceData = "contactResource";

        protected abstract void OnReceive(Context context, Intent intent, long messageId, long? contactId, string? contactResource);

        public override void OnReceive(Context? context, Intent? intent)
        {
            global::Android.Net.Uri intentData = intent!.Data!;
            string? messageIdQueryParameter = intentData.GetQueryParameter(MessageIdData)!;
            // Parse throws when the messageId parameter is absent or not numeric, so every status
            // URI must carry it.
            long messageId = long.Parse(messageIdQueryParameter);
            string? contactIdQueryParameter = intentData.GetQueryParameter(ContactIdData)!;
            // A blank contactId, which the MMS sender writes for recipients without a contact,
            // becomes null.
            long? contactId = string.IsNullOrWhiteSpace(contactIdQueryParameter) ? null : long.Parse(contactIdQueryParameter);
            string? contactResource = intentData.GetQueryParameter(ContactResourceData)!;

            OnReceive(context!, intent, messageId, contactId, contactResource);
        }
    }
}
