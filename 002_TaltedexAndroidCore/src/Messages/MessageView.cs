/*
 * Row view for one Message in a list. Initialize inflates the layout and caches its child views.
 * OnEntityChanged rebinds them on each call, so a reused row never keeps values from an earlier
 * message. Selected swaps the row background to show selection.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Taltedex.Android.Core.Recycling;
using AlertDialog = Android.App.AlertDialog;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace Taltedex.Android.Core.Messages;

internal class MessageView : EntityView<Message>
{
    private TextView receivedFromView;
    private TextView receivedOnView;
    private TextView messageContentView;
    private AttachmentsCountView attachmentsCountView;
    private MessageStatusView messageStatusView;

    public override bool Selected
    {
        get => base.Selected;
        // Reads Selected back after setting base, so the background always follows the stored
        // state.
        set
        {
            base.Selected = value;
            var backgroundResourceId = Selected
                ? Resource.Drawable.MessageViewBackgroundSelected
                : Resource.Drawable.MessageViewBackgroundUnselected;
            SetBackgroundResource(backgroundResourceId);
        }
    }

    public MessageView(Context context) : base(context)
    {
        Initialize();
    }

    private void Initialize()
    {
        var layoutInflater = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);
        var view = layoutInflater.Inflate(Resource.Layout.MessageView, this);

        receivedFromView = view.FindViewById<TextView>(Resource.Id.MessageViewReceivedFrom);
        receivedOnView = view.FindViewById<TextView>(Resource.Id.MessageViewReceivedOn);
        messageContentView = view.FindViewById<TextView>(Resource.Id.MessageViewMessageContent);
        attachmentsCountView = view.FindViewById<AttachmentsCountView>(Resource.Id.MessageViewAttachmentsCount);
        messageStatusView = view.FindViewById<MessageStatusView>(Resource.Id.MessageViewMessageStatus);
    }

    /// <summary>
    /// Every optional view is set to Visible or Gone in both branches, because a reused row may
    /// still be hidden from the last entity it showed.
    /// </summary>
    internal override void OnEntityChanged(Message entity)
    {
        var receivedFrom = entity.ReceivedFrom;

        // A null, empty or blank sender hides the line entirely rather than showing an empty
        // label.
        if (string.IsNullOrWhiteSpace(receivedFrom))
        {
            receivedFromView.Visibility = ViewStates.Gone;
        }
        else
        {
            receivedFromView.Visibility = ViewStates.Visible;
            receivedFromView.Text = receivedFrom;
        }

        // ReceivedOn is milliseconds since the Unix epoch. For example, 0 is 1970-01-01 00:00 UTC,
        // shown in the device's local time. The "g" format gives the culture's short date and
        // short time.
        var receivedOn = DateTimeOffset.FromUnixTimeMilliseconds(entity.ReceivedOn);
        receivedOnView.Text = receivedOn.ToLocalTime().ToString("g");

        messageContentView.Text = entity.Content;

        // Only exactly zero hides the count; any other value, negative included, is shown.
        if (entity.AttachmentsCount == 0)
        {
            attachmentsCountView.Visibility = ViewStates.Gone;
        }
        else
        {
            attachmentsCountView.Visibility = ViewStates.Visible;
            attachmentsCountView.Count = entity.AttachmentsCount;
        }
        
        // Throws if the message has a status that MessageStatusView has no icon for.
        messageStatusView.Status = entity.Status;
    }
}
