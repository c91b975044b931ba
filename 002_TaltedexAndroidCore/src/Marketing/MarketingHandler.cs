/*
 * Base for app-specific marketing behaviour: subclasses fill the text properties and may override
 * the two hooks, which do nothing by default. The Context is fixed at construction and only
 * readable afterwards.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Marketing;

public abstract class MarketingHandler
{
    /// <summary>
    /// Subclasses set these through the protected setters; nothing here gives them a default, so
    /// they stay null until a subclass assigns them.
    /// </summary>
    protected internal string AppWebUri { get; protected set; }
    protected internal string FeedbackSummary { get; protected set; }
    protected internal string FeedbackRequestMessage { get; protected set; }
    protected internal string AnnouncementMessage { get; protected set; }

    protected Context Context { get; private set; }

    protected MarketingHandler(Context context)
    {
        Context = context;
    }

    protected internal virtual void OnFeedbackRequested(Activity activity)
    {
    }

    protected internal virtual void OnAnnouncementAction(Activity activity)
    {
    }
}
