/*
 * Renders one drawer row. It inflates its layout into itself, keeps its icon, title and status
 * icon children, and fills them from an EditConfigurationDrawerItem in OnEntityChanged. Its
 * Selected and Enabled overrides add row-specific effects: the first swaps the background and the
 * second passes the state on to the title.
 */
using Views = Android.Views;
using Widget = Android.Widget;

namespace Taltedex.Android.Core.Configurations;

using Recycling;

internal class EditConfigurationDrawerItemView : EntityView<EditConfigurationDrawerItem> {
    private Widget.ImageView iconView;

    private Widget.TextView titleView;

    private Widget.ImageView statusIconView;

    /// <summary>
    /// Every set swaps the background, so the row's look follows the last value set.
    /// </summary>
    public override bool Selected {
        get => base.Selected;
        set {
            base.Selected = value;

            var resourceId = Selected
                ? Resource.Drawable.ConfigurationSectionItemBackgroundSelected
                : Resource.Drawable.ConfigurationSectionItemBackgroundUnselected;

            SetBackgroundResource(resourceId);
        }
    }

    public override bool Enabled {
        get => base.Enabled;
        set {
            base.Enabled = value;
            titleView.Enabled = value;
        }
    }

    /// <summary>
    /// Initialize must run here, before any binding, because OnEntityChanged and the Enabled setter
    /// use the child views it finds.
    /// </summary>
    internal EditConfigurationDrawerItemView(global::Android.Content.Context context) : base(context) {
        Initialize();
    }

    private void Initialize() {
        global::Android.Views.View root = ((Views.LayoutInflater)Context.GetSystemService(global::Android.Content.Context.LayoutInflaterService))
            .Inflate(Resource.Layout.EditConfigurationDrawerItemView, this);

        iconView = root.FindViewById<Widget.ImageView>(Resource.Id.EditConfigurationDrawerItemViewIcon);
        titleView = root.FindViewById<Widget.TextView>(Resource.Id.EditConfigurationDrawerItemViewTitle);
        statusIconView = root.FindViewById<Widget.ImageView>(Resource.Id.EditConfigurationDrawerItemViewStatusIcon);
    }

    /// <summary>
    /// The status icon shows the Complete drawable when the section is complete and ErrorRed
    /// otherwise. The enabled state is applied last, through the Enabled override, so the title
    /// follows it.
    /// </summary>
    internal override void OnEntityChanged(EditConfigurationDrawerItem entity) {
        iconView.SetImageResource(entity.IconResourceId);
        titleView.SetText(entity.TitleResourceId);
        statusIconView.SetImageResource(entity.IsComplete ? Resource.Drawable.Complete : Resource.Drawable.ErrorRed);
        Enabled = entity.IsEnabled;
    }
}
