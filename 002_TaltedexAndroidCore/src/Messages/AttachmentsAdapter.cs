using Taltedex.Android.Core.Recycling;

namespace Taltedex.Android.Core.Messages;

internal class AttachmentsAdapter : EntityViewsAdapter<Attachment>
{
    internal AttachmentsAdapter(global::Android.App.Activity activity)
        : base(activity)
    {
    }

    /// <summary>
    /// Each row fills the list width and takes its own height, with 4 dp of padding on every side.
    /// </summary>
    protected override EntityViewHolder<Attachment> OnCreateViewHolder(global::Android.Content.Context context)
    {
        AttachmentView view = new AttachmentView(Activity);
        view.LayoutParameters = new AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams(
            AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams.MatchParent,
            AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams.WrapContent);
        
        // Converted per display density, so the 4 dp padding looks the same on every screen.
        int px = (int)Miscellaneous.DpToPx(Activity, 4);
        view.SetPadding(px, px, px, px);

        return new EntityViewHolder<Attachment>(view);
    }
}
