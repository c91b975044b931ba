/*
 * Abstract base that keeps the Context given at construction, settable only here. It shows the
 * inactive-subscription notification through a new NotificationsManager on each call.
 */
using Android.Content;

using Taltedex.Android.Core.Notifications;

namespace Taltedex.Android.Core
{
  internal abstract class Processor
  {
    protected global::Android.Content.Context Context { get; private set; }

    protected Processor(Context context)
    {
      Context = context;
    }

    protected void ShowInactiveSubscriptionNotification()
    {
      NotificationsManager notificationsManager = new(Context);
      notificationsManager.ShowInactiveSubscriptionNotification();
    }
  }
}
