using Android.Content;
using Android.Widget;

using Taltedex.Android.Core.Recycling;
using _Microsoft.Android.Resource.Designer;

using System;

namespace Taltedex.Android.Core.Messages;

internal class AttachmentView : EntityView<Attachment>
{
    private ImageView? iconView;
    private TextView? fileNameView;

    /// <summary>
    /// The background follows selection, so recycled views must be reset through this setter.
    /// </summary>
    public override bool Selected
    {
        get
        {
            return base.Selected;
        }
        
        set
        {
            base.Selected = value;
            int backgroundResource = Selected
                ? Resource.Drawable.AttachmentBackgroundSelected
                : Resource.Drawable.AttachmentBackgroundUnselected;

            SetBackgroundResource(backgroundResource);
        }
    }

    internal AttachmentView(Context context)
        : base(context)
    {
        Initialize();
    }

    private void Initialize()
    {
        global::Android.Views.View view = ((global::Android.Views.LayoutInflater)Context!
            .GetSystemService(Context.LayoutInflaterService)!)
            .Inflate(Resource.Layout.AttachmentView, this)!;
        
        iconView = view.FindViewById<ImageView>(Resource.Id.AttachmentViewIcon);
        fileNameView = view.FindViewById<TextView>(Resource.Id.AttachmentViewFileName);
    }

    /// <summary>
    /// Throws if ContentType is null.
    /// </summary>
    internal override void OnEntityChanged(Attachment entity)
    {
        int iconResource = GetIconResource(entity.ContentType!);
        iconView!.SetImageResource(iconResource);
        fileNameView!.Text = entity.FileName;
    }

    /// <summary>
    /// Matches only the top-level media type prefix, ignoring case, so "IMAGE/png" gets the image
    /// icon; anything else gets the unknown icon.
    /// </summary>
    private int GetIconResource(string contentType)
    {
        if (contentType.StartsWith("image", StringComparison.InvariantCultureIgnoreCase))
        {
            return Resource.Drawable.ImageFile;
        }
        else if (contentType.StartsWith("audio", StringComparison.InvariantCultureIgnoreCase))
        {
            return Resource.Drawable.AudioFile;
        }
        else if (contentType.StartsWith("video", StringComparison.InvariantCultureIgnoreCase))
        {
            return Resource.Drawable.VideoFile;
        }
        else
        {
            return Resource.Drawable.UnknownFile;
        }
    }
}
