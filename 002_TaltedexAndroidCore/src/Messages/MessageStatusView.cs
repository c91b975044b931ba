/*
 * Compound view that shows one icon for a message's delivery status. Each constructor inflates the
 * layout and caches the icon view. Setting Status then picks the drawable for that status.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.ComponentModel;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Messages;

public class MessageStatusView : FrameLayout
{
    private ImageView iconView;

    private MessageStatus status;

    /// <summary>
    /// Must only be set after Initialize has cached iconView; every constructor does that first.
    /// For example, Sent shows the Complete drawable.
    /// </summary>
    internal MessageStatus Status
    {
        get => status;
        set
        {
            // The field is written before the check below, so an unsupported value stays stored
            // even though the setter throws and the icon keeps its previous image.
            status = value;

            int resourceId;

            if (Status == MessageStatus.Processing)
            {
                resourceId = Resource.Drawable.Waiting;
            }
            else if (Status == MessageStatus.Errored)
            {
                resourceId = Resource.Drawable.ErrorRed;
            }
            else if (Status == MessageStatus.Sent)
            {
                resourceId = Resource.Drawable.Complete;
            }
            else
            {
                // Any status other than Processing, Errored or Sent throws, so a new status value
                // needs a case here.
                throw new InvalidEnumArgumentException("Invalid status");
            }

            iconView.SetImageResource(resourceId);
        }
    }

    public MessageStatusView(Context context) : base(context)
    {
        Initialize();
    }

    public MessageStatusView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize();
    }

    public MessageStatusView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        Initialize();
    }

    private void Initialize()
    {
        var layoutInflater = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);
        // With this view passed as the root, the inflated layout is attached to it. The lookup
        // below finds the icon among those children.
        var view = layoutInflater.Inflate(Resource.Layout.MessageStatusView, this);

        iconView = view.FindViewById<ImageView>(Resource.Id.MessageStatusViewIcon);
    }
}
