/*
 * Three states of a message: still processing, failed with an error, or sent.
 */
using AndroidX.RecyclerView.Widget;
using Taltedex.Android.Core.Messaging;
using Java.Security;
using System.Linq.Expressions;

namespace Taltedex.Android.Core.Messages
{
    enum MessageStatus
    {
        Processing,
        Errored,
        Sent
    }
}
