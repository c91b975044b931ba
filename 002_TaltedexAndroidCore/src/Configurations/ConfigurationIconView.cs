using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Taltedex.Android.Core.Configurations;

/// <summary>
/// Displays an icon to indicate whether or not a configuration is active
/// </summary>
public class ConfigurationIconView : FrameLayout
{
    /// <summary>
    /// <see cref="ImageView"/> for displaying a configuration icon
    /// </summary>
    ImageView? imageView;

    private bool isActive;

    /// <summary>
    /// Whether or not this is an active configuration
    /// </summary>
    internal bool IsActive
    {
        get => isActive;
        set
        {
            isActive = value;
            // The icon follows the flag at once, so the setter requires imageView to have been
            // created by Initialize.
            imageView!.SetImageResource(IsActive ? Resource.Drawable.ConfigurationActive : Resource.Drawable.ConfigurationInactive);
        }
    }

    /// <summary>
    /// Create a <see cref="ConfigurationIconView"/>
    /// </summary>
    /// <param name="context"><see cref="Context"/> of this view</param>
    public ConfigurationIconView(Context context) : base(context)
    {
        Initialize();
    }

    /// <summary>
    /// Create a <see cref="ConfigurationIconView"/>
    /// </summary>
    /// <param name="context"><see cref="Context"/> of this view</param>
    /// <param name="attrs"><see cref="IAttributeSet"/> to initialize with</param>
    public ConfigurationIconView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize();
    }

    /// <summary>
    /// Create a <see cref="ConfigurationIconView"/>
    /// </summary>
    /// <param name="context"><see cref="Context"/> of this view</param>
    /// <param name="attrs"><see cref="IAttributeSet"/> to initialize with</param>
    /// <param name="defStyle">The style to define with</param>
    public ConfigurationIconView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
        Initialize();
    }

    /// <summary>
    /// Initialize resources, etc...
    /// </summary>
    void Initialize()
    {
        // Every constructor goes through here, so imageView is always set before IsActive can be
        // assigned.
        LayoutInflater? inflater = Context!.GetSystemService("layout_inflater") as LayoutInflater;
        // Inflating with this as the root attaches the layout directly inside this FrameLayout.
        View layout = inflater!.Inflate(Resource.Layout.ConfigurationIconView, this)!;

        imageView = layout.FindViewById<ImageView>(Resource.Id.ConfigurationIconViewIcon)!;

        // A new view starts with the active icon until a caller sets IsActive.
        IsActive = true;
    }
}
