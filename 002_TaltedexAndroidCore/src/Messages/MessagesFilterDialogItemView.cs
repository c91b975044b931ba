/*
 * Row view for one filter choice. A null ConfigurationId shows the no-filter label. Otherwise it
 * shows the configuration's name inside its container. Selected switches the row background to
 * show the current choice.
 */
using Android.Content;
using Android.Widget;
using Taltedex.Android.Core.Recycling;
using Resource = _Microsoft.Android.Resource.Designer.Resource;
using Android.Views;

namespace Taltedex.Android.Core.Messages;

internal class MessagesFilterDialogItemView : EntityView<MessagesFilterDialogItem>
{
    private TextView noFilterView;
    private View configurationsContainerView;
    private TextView configurationView;

    public override bool Selected
    {
        get => base.Selected;
        set
        {
            // Reads Selected back after setting base, so the drawable always matches the stored
            // state.
            base.Selected = value;
            var backgroundResourceId = Selected
                ? Resource.Drawable.MessagesFilterItemBackgroundSelected
                : Resource.Drawable.MessagesFilterItemBackgroundUnselected;
            SetBackgroundResource(backgroundResourceId);
        }
    }

    internal MessagesFilterDialogItemView(Context context) : base(context)
    {
        Initialize();
    }

    private void Initialize()
    {
        var layoutInflater = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);
        var view = layoutInflater.Inflate(Resource.Layout.MessagesFilterDialogItemView, this);

        noFilterView = view.FindViewById<TextView>(Resource.Id.MessagesFilterDialogItemViewNoFilterView);
        configurationsContainerView =
            view.FindViewById(Resource.Id.MessagesFilterDialogItemViewConfigurationsContainer);
        configurationView = view.FindViewById<TextView>(Resource.Id.MessagesFilterDialogItemViewConfigurationView);
    }

    /// <summary>
    /// Both views get an explicit visibility in each branch, because a reused row may have shown
    /// the other kind of entry before.
    /// </summary>
    internal override void OnEntityChanged(MessagesFilterDialogItem entity)
    {
        if (entity.ConfigurationId == null)
        {
            noFilterView.Visibility = ViewStates.Visible;
            configurationsContainerView.Visibility = ViewStates.Gone;
        }
        else
        {
            noFilterView.Visibility = ViewStates.Gone;
            configurationsContainerView.Visibility = ViewStates.Visible;

            // Only set for real configurations; the no-filter row keeps whatever text the label
            // already had.
            configurationView.Text = entity.ConfigurationName;
        }
    }
}
