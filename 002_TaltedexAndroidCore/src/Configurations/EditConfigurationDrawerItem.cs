/*
 * Holds what one drawer row shows: icon and title resource ids, whether its section is complete,
 * and whether the row is enabled. ToBundle and FromBundle save and restore all four values under
 * fixed keys, so rows can be kept in a saved instance state.
 */
namespace Taltedex.Android.Core.Configurations;

using Recycling;

using Bundle = global::Android.OS.Bundle;

internal class EditConfigurationDrawerItem : BundleableEntity {
    private const string IconResourceIdKey = "IconResourceId";
    private const string TitleResourceIdKey = "TitleResourceId";
    private const string IsCompleteKey = "IsComplete";
    private const string IsEnabledKey = "IsEnabled";

    internal int IconResourceId { get; set; }

    internal int TitleResourceId { get; set; }

    internal bool IsComplete { get; set; }

    internal bool IsEnabled { get; set; }

    /// <summary>
    /// New items start enabled; the other values keep their defaults until another constructor or
    /// FromBundle sets them.
    /// </summary>
    public EditConfigurationDrawerItem() {
        IsEnabled = true;
    }

    internal EditConfigurationDrawerItem(int iconResourceId, int titleResourceId) : this() {
        IconResourceId = iconResourceId;
        TitleResourceId = titleResourceId;
    }

    internal EditConfigurationDrawerItem(int iconResourceId, int titleResourceId, bool isComplete) : this(iconResourceId, titleResourceId) {
        IsComplete = isComplete;
    }

    internal override Bundle ToBundle() {
        Bundle bundle = new();
        bundle.PutInt(IconResourceIdKey, IconResourceId);
        bundle.PutInt(TitleResourceIdKey, TitleResourceId);
        bundle.PutBoolean(IsCompleteKey, IsComplete);
        bundle.PutBoolean(IsEnabledKey, IsEnabled);

        return bundle;
    }

    /// <summary>
    /// Bundle getters return 0 or false for a missing key, so a bundle lacking these keys yields
    /// ids of 0 and an item that is neither complete nor enabled.
    /// </summary>
    internal override void FromBundle(Bundle bundle) {
        IconResourceId = bundle.GetInt(IconResourceIdKey);
        TitleResourceId = bundle.GetInt(TitleResourceIdKey);
        IsComplete = bundle.GetBoolean(IsCompleteKey);
        IsEnabled = bundle.GetBoolean(IsEnabledKey);
    }
}
